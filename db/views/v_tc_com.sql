create or replace view v_tc_com as
select t.*, j0.sex_name applysex_name, j1.com_type_name, j2.use_state_name
from tc_com t
left join jb_sex_lst j0 on j0.sex_id = t.applysex
left join tc_com_type j1 on j1.com_type_id = t.com_type_id
left join qt_use_state j2 on j2.use_state_id = t.use_state_id;
