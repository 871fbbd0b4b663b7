create or replace view v_tc_com_yl as
select c.*
from v_tc_com c;
