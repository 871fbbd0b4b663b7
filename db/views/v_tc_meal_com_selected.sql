create or replace view v_tc_meal_com_selected as
select mc.meal_id, c.com_id, c.com_type_id, c.com_name, y.com_type_name, nvl(mc.pay_price, c.pay_price) pay_price, nvl(mc.discount, c.discount) discount, nvl(mc.price, c.com_price) com_price,
       c.applysex, s.sex_name applysex_name, c.pym, nvl(mc.m_price, c.m_price) com_m_price, c.use_state_id com_use_state_id, c.is_show, c.is_barcodeprint, y.place comtypeplace,
       decode((select count(*) from cx_bar_gr_com g where g.com_id = c.com_id), 0, 0, 1) isinbargroup,
       m.meal_name, m.price meal_price, m.s_price meal_payprice, m.m_price meal_mprice, m.discount meal_discount, m.m_discount meal_m_discount
from tc_meal_com mc
join tc_com c on c.com_id = mc.com_id
join tc_meal m on m.meal_id = mc.meal_id
left join tc_com_type y on y.com_type_id = c.com_type_id
left join jb_sex_lst s on s.sex_id = c.applysex;
