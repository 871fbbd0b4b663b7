create or replace view v_tc_com as
select t.*, j0.sex_name applysex_name, j1.com_type_name, j2.use_state_name, t.m_price com_m_price, t.place com_place, j1.place type_place,
       decode((select count(*) from cx_bar_gr_com g where g.com_id = t.com_id), 0, 0, 1) isinbargroup
from tc_com t
left join jb_sex_lst j0 on j0.sex_id = t.applysex
left join tc_com_type j1 on j1.com_type_id = t.com_type_id
left join qt_use_state j2 on j2.use_state_id = t.use_state_id;
