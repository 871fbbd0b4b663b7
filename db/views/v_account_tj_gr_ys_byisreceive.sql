create or replace view v_account_tj_gr_ys_byisreceive as
select distinct ccode, name, birthday, sex_name, account_code, pay_type_name, pay_kind_name, create_by, table_record_id, create_time, receivable, is_receive
from v_account_check_should_pay;
