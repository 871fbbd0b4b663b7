create or replace view v_jzy_tj_wjxm as
select t.check_item_id, t.reg_id, r.cid, r.barcode, k.ccode, k.name, i.group_id, g.group_name, t.item_id, x.item_name, x.item_kind_id,
       t.item_type_id, t.is_checked, t.is_giveup, t.is_pay, r.blood_time time
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join kh_client k on k.cid = r.cid
join xm_item x on x.item_id = t.item_id
left join kh_client_info i on i.cid = r.cid
left join tt_groups g on g.group_id = i.group_id
where nvl(t.is_checked, 0) = 0;
