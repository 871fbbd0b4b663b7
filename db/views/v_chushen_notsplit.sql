create or replace view v_chushen_notsplit as
select f.reg_id, r.barcode 预约单号, r.name 姓名, r.sex_name 性别, r.reg_age 年龄, f.confirm_date 确认时间, r.reg_check_time 体检日期
from tj_finish_confirm f
join v_fendavio_reg_client r on r.reg_id = f.reg_id
where nvl(f.is_splited, 0) = 0;
