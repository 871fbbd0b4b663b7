create or replace view v_account_should_pay_noreceive as
select distinct account_should_pay_id, account_id, account_code, create_time, receivable, is_receive, pay_kind_id, pay_kind_name, table_name,
       pay_type_id, pay_type_name, create_by, table_record_id
from v_account_check_should_pay
union all
select distinct account_should_pay_id, account_id, account_code, create_time, receivable, is_receive, pay_kind_id, pay_kind_name, table_name,
       pay_type_id, pay_type_name, create_by, table_record_id
from v_account_gr_batch_pay;
