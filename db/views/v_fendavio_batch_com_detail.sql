create or replace view v_fendavio_batch_com_detail as
select l.gr_batch_id, r.reg_id, k.ccode, r.barcode, k.name, r.reg_age, sx.sex_name, m.com_id, c.com_name, m.pay_price
from tt_gr_batchl_reg l
join tj_regist r on r.reg_id = l.reg_id
join tj_person_meal m on m.reg_id = r.reg_id
left join tc_com c on c.com_id = m.com_id
left join kh_client k on k.cid = r.cid
left join jb_sex_lst sx on sx.sex_id = k.sex_id;
