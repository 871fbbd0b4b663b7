create or replace view v_yl_check_items_for_baobiao as
select t.*, cast(null as varchar2(200)) memo2, c.com_name, r.barcode, ci.check_time, k.item_name ksname
from v_kh_check_items_for_baobiao t
join tj_check_item ci on ci.check_item_id = t.check_item_id
left join tj_regist r on r.reg_id = t.reg_id
left join xm_item k on k.item_id = t.ksnameid
left join tc_com c on c.com_id = t.comid;
