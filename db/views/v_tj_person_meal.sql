create or replace view v_tj_person_meal as
select t.person_meal_id, t.reg_id, r.barcode, r.cid, t.com_id, t.meal_id, t.meal_name, t.memo, t.is_checked,
       decode(t.is_checked, 1, '已检', 2, '部分录入', 3, '弃检', '未检') is_checked_china,
       t.price com_price, t.pay_price, t.com_discount person_meal_discount, t.com_discount discount,
       t.is_pay, t.is_refund, t.create_time, t.modify_time,
       c.com_name, c.m_price com_m_price, c.pym, c.use_state_id com_use_state_id, c.place com_place, c.is_barcodeprint,
       decode((select count(*) from cx_bar_gr_com g where g.com_id = t.com_id), 0, 0, 1) isinbargroup,
       (select min(bc.bar_gr_id) from cx_bar_gr_com bc where bc.com_id = t.com_id) bar_gr_id,
       c.com_type_id, ct.com_type_name, ct.place type_place,
       (select min(rt.time) from tj_reg_time rt where rt.reg_id = t.reg_id and rt.check_state_id = 3) reg_check_time
from tj_person_meal t
join tj_regist r on r.reg_id = t.reg_id
left join tc_com c on c.com_id = t.com_id
left join tc_com_type ct on ct.com_type_id = c.com_type_id;
