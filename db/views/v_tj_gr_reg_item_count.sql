create or replace view v_tj_gr_reg_item_count as
select c.reg_id, br.gr_batch_id, c.pay_type_id, c.should_pay pay_price, c.create_time, c.create_time pay_time, pt.pay_type_name,
       k.name, k.ccode, r.barcode, b.group_id, g.group_name, b.grbatch,
       (select group_concat(v.com_name order by v.com_id separator ',') from v_sf_check_pay_com v where v.check_pay_id = c.check_pay_id) com_name
from sf_check_pay c
join tt_gr_batchl_reg br on br.reg_id = c.reg_id
join tj_regist r on r.reg_id = c.reg_id
left join kh_client k on k.cid = r.cid
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join sf_pay_type pt on pt.pay_type_id = c.pay_type_id;
