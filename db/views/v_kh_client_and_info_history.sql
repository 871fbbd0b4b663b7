create or replace view v_kh_client_and_info_history as
select k.create_time, k.ccode, k.name, k.birthday, k.pym, k.cid c_hst_id, 0 is_pigeonhole, ct.country_type_name, m.marriage_type_name,
       n.nation_type_name, g.group_name, u.client_use_state_name, i.address, i.identity_card, i.memo, c.client_class_type_id,
       cty.client_class_type_name, c.class_name, k.place, w.worker_name
from kh_client k
left join kh_client_info i on i.cid = k.cid
left join kh_country_type ct on ct.country_type_id = i.country_type_id
left join kh_marriage_type m on m.marriage_type_id = i.marriage_type_id
left join kh_nation_type n on n.nation_type_id = i.nation_type_id
left join tt_groups g on g.group_id = i.group_id
left join kh_client_use_state u on u.client_use_state_id = k.client_use_state_id
left join ka_client_class c on c.client_class_id = k.client_class_id
left join ka_client_class_type cty on cty.client_class_type_id = c.client_class_type_id
left join jb_worker_lst w on w.worker_id = nvl(k.modify_by, k.create_by);
