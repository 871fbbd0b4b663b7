create or replace view v_will_check_main as
select r.reg_id, r.cid, r.barcode, c.name, c.sex_name, r.reg_age age, c.identity_card, c.class_name,
       (select max(t.time) from tj_reg_time t where t.reg_id = r.reg_id) time,
       case when exists (select 1 from tj_check_item i where i.reg_id = r.reg_id)
             and not exists (select 1 from tj_check_item i where i.reg_id = r.reg_id and nvl(i.is_checked, 0) = 0 and nvl(i.is_giveup, 0) = 0)
             and not exists (select 1 from zj_main_check m where m.reg_id = r.reg_id) then 1 else 0 end canmaincheck
from tj_regist r
join v_client_base_info c on c.cid = r.cid;
