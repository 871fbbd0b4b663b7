create or replace view v_account_check_should_pay as
select p.check_pay_id account_should_pay_id, a.account_id, a.account_code, p.create_time, nvl(p.should_pay, 0) - nvl(p.has_pay, 0) receivable,
       nvl(p.is_pay_all, 0) is_receive, nvl(p.is_pay_all, 0) is_pay_all, p.should_pay, p.has_pay, 1 pay_kind_id, pk.pay_kind_name, pk.table_name,
       p.pay_type_id, pt.pay_type_name, p.create_by, p.modify_by, p.check_pay_id table_record_id, p.check_pay_id,
       r.reg_id, r.barcode, r.reg_age, r.check_times, r.discount, r.card_code, r.meal_name, r.book_meal_price, r.book_discont_price, r.book_meal_discount,
       r.clerk_code ywycode, r.clerk_name ywy, k.cid, k.ccode, k.name, k.pym, k.birthday, sx.sex_name, i.identity_card, i.address, i.memo, mt.marriage_type_name,
       cc.class_name, ct.client_class_type_name, 0 score, b.group_id, g.group_name,
       d.doctor kdys, dw.real_name detail_pay_real_name, dw.worker_name detail_pay_worker_name, dm.pay_mode_name detail_pay_mode_name,
       d.card_code detail_card_code, d.memo detail_memo
from sf_check_pay p
join tj_regist r on r.reg_id = p.reg_id
left join kh_client k on k.cid = r.cid
left join sf_account a on a.account_code = k.ccode
left join kh_client_info i on i.cid = r.cid
left join jb_sex_lst sx on sx.sex_id = k.sex_id
left join kh_marriage_type mt on mt.marriage_type_id = i.marriage_type_id
left join ka_client_class cc on cc.client_class_id = k.client_class_id
left join ka_client_class_type ct on ct.client_class_type_id = cc.client_class_type_id
left join sf_pay_kind pk on pk.pay_kind_id = 1
left join sf_pay_type pt on pt.pay_type_id = p.pay_type_id
left join tt_gr_batchl_reg l on l.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join sf_check_pay_detail d on d.check_pay_id = p.check_pay_id
left join sf_pay_mode dm on dm.pay_mode_id = d.pay_mode_id
left join jb_worker_lst dw on dw.worker_id = d.create_by;
