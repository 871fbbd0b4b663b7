create or replace view v_client_base_info as
select c.cid, c.ccode, c.name, c.pym, c.birthday, c.sex_id, timestampdiff(YEAR, c.birthday, sysdate) age, c.mobile_code, c.outpatientno,
       s.sex_name, us.client_use_state_name, mt.marriage_type_name, ct.country_type_name, nt.nation_type_name,
       i.address, i.identity_card, i.passport, i.group_id, cc.class_name, g.group_name
from kh_client c
left join kh_client_info i on i.cid = c.cid
left join jb_sex_lst s on s.sex_id = c.sex_id
left join kh_client_use_state us on us.client_use_state_id = c.client_use_state_id
left join kh_marriage_type mt on mt.marriage_type_id = i.marriage_type_id
left join kh_country_type ct on ct.country_type_id = i.country_type_id
left join kh_nation_type nt on nt.nation_type_id = i.nation_type_id
left join ka_client_class cc on cc.client_class_id = c.client_class_id
left join tt_groups g on g.group_id = i.group_id;
