create or replace view v_tc_meal_com as
select mc.meal_id, mc.meal_com_id, c.com_id, c.com_name, c.com_type_id, y.com_type_name, c.place, c.use_state_id com_use_state_id, nvl(mc.pay_price, c.pay_price) pay_price, nvl(mc.discount, c.discount) discount,
       nvl(mc.price, c.com_price) com_price, nvl(mc.pay_price, c.pay_price) price_with_com_discount, c.applysex, s.sex_name applysex_name, c.pym,
       c.m_price, nvl(mc.m_price, c.m_price) com_m_price, c.is_show
from tc_meal_com mc
join tc_com c on c.com_id = mc.com_id
left join tc_com_type y on y.com_type_id = c.com_type_id
left join jb_sex_lst s on s.sex_id = c.applysex;
