create or replace view v_account_all_detail_pay as
select d.check_pay_id 收费编号, d.check_pay_detail_id 明细编号, d.pay_mode_name 支付方式, d.pay_money 支付金额, d.card_code 卡票据号,
       d.doctor 开单医生, d.memo 备注, d.pay_time 收款时间, d.real_name 收款人
from v_sf_check_pay_detail d;
