create or replace view v_tt_group_mamager_client as
select b.name, b.sex_name, b.client_use_state_name, b.marriage_type_name, b.country_type_name, b.nation_type_name, b.address, b.identity_card,
       b.class_name, b.ccode, b.group_name v_client_base_info_group_name, t.gr_manager_id, t.memo, t.cid, t.group_id, u.use_state_name
from tt_gr_manager t
join v_client_base_info b on b.cid = t.cid
left join qt_use_state u on u.use_state_id = t.use_state_id;
