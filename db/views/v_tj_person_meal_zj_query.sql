create or replace view v_tj_person_meal_zj_query as
select p.reg_id, p.barcode, p.com_id, p.com_name, p.is_checked, p.is_checked_china,
       (select min(i.window_place) from tc_com_detail d join xm_item i on i.item_id = d.item_id where d.com_id = p.com_id) window_place,
       (select max(wt.window_type_name) from tc_com_detail d join xm_item i on i.item_id = d.item_id
          join xm_window_type wt on wt.window_type_id = i.window_type_id where d.com_id = p.com_id) window_type_name
from v_tj_person_meal p;
