create or replace view v_tj_check_items_hengxiang as
select t.*, r.create_time reg_date, t.comid com_id, c.com_name
from v_tj_check_items t
join tj_regist r on r.reg_id = t.reg_id
left join tc_com c on c.com_id = t.comid;
