create or replace view v_fendavio_tj_check_items_ksgzl as
select distinct p.reg_id, p.com_id, c.com_name, p.pay_price com_pay_price, i.father ksnameid, k.item_name ksname, p.modify_time
from tj_person_meal p
join tc_com c on c.com_id = p.com_id
join tc_com_detail d on d.com_id = p.com_id
join xm_item i on i.item_id = d.item_id
join xm_item k on k.item_id = i.father
where p.is_checked = 1;
