create or replace view v_client_pay_com_detail as
select r.barcode, r.reg_id, r.discount, r.card_code, r.check_times, r.reg_age, r.cid, k.ccode,
       c.com_name, p.price com_price, p.pay_price, c.is_before_eat, c.memo, p.com_id, c.com_type_id, ct.com_type_name,
       p.is_checked, c.pro_name, c.is_private, ct.place com_type_place, c.place com_place
from tj_person_meal p
join tj_regist r on r.reg_id = p.reg_id
join kh_client k on k.cid = r.cid
join tc_com c on c.com_id = p.com_id
left join tc_com_type ct on ct.com_type_id = c.com_type_id;
