create or replace view v_cx_bar_gr_com as
select t.*, j0.bar_gr_name, j0.bar_gr_type_id, j1.com_name
from cx_bar_gr_com t
left join cx_bar_group j0 on j0.bar_gr_id = t.bar_gr_id
left join tc_com j1 on j1.com_id = t.com_id;
