create or replace view v_person_meal_fornewaddorsub as
select r.barcode, r.cid, k.name, k.sex_id, s.sex_name, r.reg_id, r.meal_name, r.reg_age, b.group_id, g.group_name, b.gr_batch_id batch_id,
       b.grbatch batch_name
from tj_regist r
join kh_client k on k.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join tt_gr_batchl_reg l on l.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id
left join tt_groups g on g.group_id = b.group_id;
