create or replace view v_yl_check_items_for_baobiao as
select t.*, cast(null as varchar2(200)) memo2, pm.com_id comid, c.com_name
from v_kh_check_items_for_baobiao t
left join tj_person_meal pm on pm.reg_id = t.reg_id and pm.com_id in (select d.com_id from tc_com_detail d where d.item_id = t.item_id)
left join tc_com c on c.com_id = pm.com_id;
