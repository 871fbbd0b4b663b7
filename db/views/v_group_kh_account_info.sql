create or replace view v_group_kh_account_info as
select table_record_id, barcode 体检号, name 姓名, ccode 客户编号, reg_id
from v_account_group_md;
