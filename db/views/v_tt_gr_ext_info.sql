create or replace view v_tt_gr_ext_info as
select t.*, i.info_type_name, u.use_state_name
from tt_gr_ext_info t
left join kh_client_info_type i on i.info_type_id = t.info_type_id
left join qt_use_state u on u.use_state_id = t.use_state_id;
