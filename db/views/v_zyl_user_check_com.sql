create or replace view v_zyl_user_check_com as
select pm.reg_id, r.cid, pm.com_id, c.com_name, c.pay_price com_pay_price, pm.is_checked, k.item_id ksnameid, k.item_name ksname,
       b.group_id, r.create_time reg_time
from tj_person_meal pm
join tj_regist r on r.reg_id = pm.reg_id
join tc_com c on c.com_id = pm.com_id
left join (select d.com_id, min(i.father) ks_id from tc_com_detail d join xm_item i on i.item_id = d.item_id group by d.com_id) ck on ck.com_id = pm.com_id
left join xm_item k on k.item_id = ck.ks_id
left join tt_gr_batchl_reg br on br.reg_id = pm.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id;
