-- A payment goes with its combos: an added-combo payment (pay type 3) with the added ones (memo '+'), the others with the rest.
create or replace view v_sf_check_pay_com as
select p.check_pay_id, p.reg_id, p.pay_type_id, pt.pay_type_name, r.barcode, t.com_id, c.com_name, t.price com_price, t.pay_price, t.com_discount discount,
       t.pay_price actual_price
from sf_check_pay p
join tj_regist r on r.reg_id = p.reg_id
join tj_person_meal t on t.reg_id = p.reg_id and decode(p.pay_type_id, 3, 1, 0) = decode(t.memo, '+', 1, 0)
left join tc_com c on c.com_id = t.com_id
left join sf_pay_type pt on pt.pay_type_id = p.pay_type_id;
