create or replace view v_xm_wk_summary as
select s.*, s.item_id ksnameid, i.item_name ksname, i.place ksnameplace, i.window_place ksplace, c.check_result_flag_name, u.use_state_name
from xm_wk_summary s
left join xm_item i on i.item_id = s.item_id
left join xm_check_result_state c on c.check_result_flag_id = s.check_result_flag_id
left join qt_use_state u on u.use_state_id = s.use_state_id;
