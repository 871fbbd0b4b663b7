create or replace view v_reg_client as
select r.reg_id, r.barcode, r.reg_age, r.meal_name, r.clerk_name, c.cid, c.ccode, c.name, s.sex_name, i.identity_card,
       i.group_id dwid, (select max(b.group_id) from tt_gr_batchl_reg l join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id where l.reg_id = r.reg_id) group_id
from tj_regist r
left join kh_client c on c.cid = r.cid
left join kh_client_info i on i.cid = c.cid
left join jb_sex_lst s on s.sex_id = c.sex_id;
