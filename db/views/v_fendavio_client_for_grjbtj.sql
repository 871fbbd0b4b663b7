create or replace view v_fendavio_client_for_grjbtj as
select r.reg_id, m.mc_date, r.barcode, r.meal_name, c.name, s.sex_name, mt.marriage_type_name, r.reg_age,
       (select max(k.content) from kh_client_contact k where k.cid = c.cid and k.contact_type_id = 1) phone1,
       (select max(k.content) from kh_client_contact k where k.cid = c.cid and k.contact_type_id = 2) phone2,
       i.address, b.group_id, i.group_id dwid, c.ccode
from tj_regist r
join kh_client c on c.cid = r.cid
join zj_main_check m on m.reg_id = r.reg_id
left join kh_client_info i on i.cid = c.cid
left join jb_sex_lst s on s.sex_id = c.sex_id
left join kh_marriage_type mt on mt.marriage_type_id = i.marriage_type_id
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id;
