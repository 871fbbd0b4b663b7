create or replace view v_tt_gr_clients as
select b.name, b.sex_id, b.sex_name, b.pym, b.client_use_state_name, b.marriage_type_name, b.country_type_name, b.nation_type_name,
       b.address, b.identity_card, b.passport, b.class_name, b.ccode, b.age, b.group_name v_client_base_info_group_name,
       t.gr_client_id, t.group_id, t.cid, t.place, t.create_time
from tt_gr_client t
join v_client_base_info b on b.cid = t.cid;
