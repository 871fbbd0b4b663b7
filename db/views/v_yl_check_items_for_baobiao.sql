create or replace view v_yl_check_items_for_baobiao as
select t.*, cast(null as varchar2(200)) memo2, c.com_name
from v_kh_check_items_for_baobiao t
left join tc_com c on c.com_id = t.comid;
