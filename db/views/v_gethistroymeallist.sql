create or replace view v_gethistroymeallist as
select r.reg_id, r.cid, r.barcode, (select max(pm.meal_id) from tj_person_meal pm where pm.reg_id = r.reg_id) meal_id, r.meal_name,
       r.create_time reg_time, (select min(rt.time) from tj_reg_time rt where rt.reg_id = r.reg_id and rt.check_state_id = 3) check_time
from tj_regist r
where r.meal_name is not null;
