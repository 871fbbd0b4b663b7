create or replace view v_account_gr_pay_record as
select gr_pay_id 收费编号, gr_pay_detail_id 明细编号, group_name 团体名称, grbatch 批次, pay_type_name 缴费类型, pay_mode_name 支付方式,
       pay_money 金额, bill_code 票据号, memo 备注, pay_time 收款时间, real_name 收款人
from v_account_gr_batch_pay_detail;
