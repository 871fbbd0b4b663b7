create or replace view v_account_gr_batch_pay as
select p.gr_pay_id account_should_pay_id, a.account_id, a.account_code, p.create_time, nvl(p.should_pay, 0) - nvl(p.has_pay, 0) receivable,
       nvl(p.is_pay_all, 0) is_receive, nvl(p.is_pay_all, 0) is_pay_all, p.should_pay, p.has_pay, 2 pay_kind_id, pk.pay_kind_name, pk.table_name,
       p.pay_type_id, pt.pay_type_name, p.create_by, p.create_by modify_by, p.gr_pay_id table_record_id, p.gr_pay_id, p.memo sf_gr_pay_memo,
       b.gr_batch_id, b.grbatch, b.memo batch_memo, b.modify_time, g.group_id, g.group_name, g.memo group_memo, g.memo gr_memo,
       cc.class_name, ct.client_class_type_name, null kdys,
       dw.real_name detail_pay_real_name, dw.worker_name detail_pay_worker_name, dm.pay_mode_name detail_pay_mode_name,
       d.bill_code detail_card_code, d.memo detail_memo
from sf_gr_pay p
join tt_gr_batch b on b.gr_batch_id = p.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join sf_account a on a.account_id = p.account_id
left join ka_client_class cc on cc.client_class_id = g.client_class_id
left join ka_client_class_type ct on ct.client_class_type_id = cc.client_class_type_id
left join sf_pay_kind pk on pk.pay_kind_id = 2
left join sf_pay_type pt on pt.pay_type_id = p.pay_type_id
left join sf_gr_pay_detail d on d.gr_pay_id = p.gr_pay_id
left join sf_pay_mode dm on dm.pay_mode_id = d.pay_mode_id
left join jb_worker_lst dw on dw.worker_id = d.create_by;
