create or replace view v_chushen_splited as
select f.reg_id, f.split_to, r.barcode 预约单号, r.name 姓名, r.sex_name 性别, r.reg_age 年龄, w.real_name 分配医生, f.split_date 分配时间, r.reg_check_time 体检日期
from tj_finish_confirm f
join v_fendavio_reg_client r on r.reg_id = f.reg_id
left join jb_worker_lst w on w.worker_id = f.split_to
where f.is_splited = 1 and nvl(f.is_extract, 0) = 0;
