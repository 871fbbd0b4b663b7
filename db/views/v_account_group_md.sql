create or replace view v_account_group_md as
select p.gr_pay_id table_record_id, r.reg_id, r.check_state_id, k.ccode, r.barcode, k.name, sx.sex_name, r.reg_age, r.meal_name, pt.pay_type_name
from sf_gr_pay p
join tt_gr_batchl_reg l on l.gr_batch_id = p.gr_batch_id
join tj_regist r on r.reg_id = l.reg_id
left join kh_client k on k.cid = r.cid
left join jb_sex_lst sx on sx.sex_id = k.sex_id
left join sf_pay_type pt on pt.pay_type_id = p.pay_type_id;
