create or replace view v_account_group_md_detail as
select table_record_id 收费号, ccode 客户编号, barcode 体检号, name 姓名, sex_name 性别, reg_age 年龄, meal_name 套餐名称
from v_account_group_md;
