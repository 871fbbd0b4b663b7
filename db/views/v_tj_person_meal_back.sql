create or replace view v_tj_person_meal_back as
select p.person_meal_id, p.reg_id, p.barcode, p.com_id, p.com_name, p.is_checked, p.is_checked_china,
       p.type_place com_type_place, max(k.place) ksplace
from v_tj_person_meal p
join tc_com_detail d on d.com_id = p.com_id
join xm_item i on i.item_id = d.item_id
join xm_item k on k.item_id = i.father
join xm_item kt on kt.item_id = k.father
where kt.item_name = '实验室' and nvl(p.is_checked, 0) = 0
group by p.person_meal_id, p.reg_id, p.barcode, p.com_id, p.com_name, p.is_checked, p.is_checked_china, p.type_place;
