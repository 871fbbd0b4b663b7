create or replace view v_fendavio_batch_reg as
select l.gr_batch_id, r.reg_id, c.ccode, r.barcode, c.name, s.sex_name, r.reg_age, i.address, i.identity_card, mt.marriage_type_name,
       r.meal_name, r.book_meal_price, r.book_discont_price,
       (select min(k.check_in_date) from tj_check_in k where k.reg_id = r.reg_id) reg_check_time,
       (select CASE WHEN count(*) = 0 OR sum(nvl(t.is_checked, 0)) = 0 THEN 0 WHEN sum(nvl(t.is_checked, 0)) = count(*) THEN 1 ELSE 2 END
          from tj_check_item t where t.reg_id = r.reg_id) is_regid_checked
from tt_gr_batchl_reg l
join tj_regist r on r.reg_id = l.reg_id
left join kh_client c on c.cid = r.cid
left join kh_client_info i on i.cid = c.cid
left join kh_marriage_type mt on mt.marriage_type_id = i.marriage_type_id
left join jb_sex_lst s on s.sex_id = c.sex_id;
