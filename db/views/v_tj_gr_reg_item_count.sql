create or replace view v_tj_gr_reg_item_count as
select r.reg_id, k.name, k.ccode, r.barcode, b.group_id, g.group_name, b.gr_batch_id, b.grbatch, c.com_name, pm.pay_price,
       p.pay_type_id, pt.pay_type_name, p.create_time pay_time
from tj_person_meal pm
join tj_regist r on r.reg_id = pm.reg_id
join kh_client k on k.cid = r.cid
join tt_gr_batchl_reg l on l.reg_id = r.reg_id
join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join tc_com c on c.com_id = pm.com_id
left join sf_check_pay p on p.check_pay_id = r.check_pay_id
left join sf_pay_type pt on pt.pay_type_id = p.pay_type_id;
