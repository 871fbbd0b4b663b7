create or replace view v_com_items_type as
select d.item_id, d.com_id, c.pay_price, k.father kstype, i.father yjksid
from tc_com_detail d
join tc_com c on c.com_id = d.com_id
join xm_item i on i.item_id = d.item_id
left join xm_item k on k.item_id = i.father;
