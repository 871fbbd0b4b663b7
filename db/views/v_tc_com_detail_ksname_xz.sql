create or replace view v_tc_com_detail_ksname_xz as
select d.com_id, c.com_name, i.item_name, i.item_id, k.item_name ksname, k.position, k.father kstypeid, i.father, i.pro_name
from tc_com_detail d
join tc_com c on c.com_id = d.com_id
join xm_item i on i.item_id = d.item_id
left join xm_item k on k.item_id = i.father;
