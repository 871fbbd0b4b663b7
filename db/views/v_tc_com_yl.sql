create or replace view v_tc_com_yl as
select c.*, decode((select count(*) from cx_bar_gr_com g where g.com_id = c.com_id), 0, 0, 1) isinbargroup
from v_tc_com c;
