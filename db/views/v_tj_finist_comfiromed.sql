create or replace view v_tj_finist_comfiromed as
select f.tj_finish_confirm_id, f.reg_id, r.barcode, k.ccode, k.name, s.sex_name, r.reg_age, f.confirm_date, f.create_by, w.real_name create_by_name,
       f.wjks, f.wjxm, f.is_splited, f.split_to, f.is_extract
from tj_finish_confirm f
join tj_regist r on r.reg_id = f.reg_id
left join kh_client k on k.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join jb_worker_lst w on w.worker_id = f.create_by;
