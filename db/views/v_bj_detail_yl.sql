create or replace view v_bj_detail_yl as
select r.barcode, x.item_name, s.supply_id
from ex_supply s
join tj_regist r on r.reg_id = s.reg_id
join tj_check_item c on c.reg_id = s.reg_id and nvl(c.is_checked, 0) = 0
join xm_item x on x.item_id = c.item_id;
