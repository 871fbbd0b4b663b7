create or replace view v_fendavio_reg_client as
select r.reg_id, r.cid, c.name, c.sex_id, c.client_class_id, r.reg_age, r.check_state_id,
       case when r.check_state_id in (3, 4, 48, 49, 56) then 1 else 0 end reg_is_checked,
       (select min(t.time) from tj_reg_time t where t.reg_id = r.reg_id and t.check_state_id = 3) reg_check_time,
       r.create_time reg_date, b.group_id,
       r.barcode, c.ccode, c.sex_name, c.birthday, c.identity_card, c.class_name, c.nation_type_name, c.marriage_type_name, c.address,
       (select max(ci.check_in_no) from tj_check_in ci where ci.reg_id = r.reg_id) check_in_no, r.check_times
from tj_regist r
left join v_fendavio_client c on c.cid = r.cid
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id;
