create or replace view v_fendavio_client as
select k.cid, k.ccode, k.name, k.pym, k.birthday, timestampdiff(YEAR, k.birthday, sysdate) age, k.sex_id, s.sex_name, k.mobile_code mobile, k.outpatientno,
       k.client_class_id, c.class_name, k.client_use_state_id, i.identity_card, i.passport, i.address, i.group_id, g.group_name, i.memo,
       i.marriage_type_id, m.marriage_type_name, i.nation_type_id, n.nation_type_name, i.country_type_id, ct.country_type_name
from kh_client k
left join kh_client_info i on i.cid = k.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join ka_client_class c on c.client_class_id = k.client_class_id
left join kh_marriage_type m on m.marriage_type_id = i.marriage_type_id
left join kh_nation_type n on n.nation_type_id = i.nation_type_id
left join kh_country_type ct on ct.country_type_id = i.country_type_id
left join tt_groups g on g.group_id = i.group_id;
