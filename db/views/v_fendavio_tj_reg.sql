create or replace view v_fendavio_tj_reg as
select r.reg_id, r.cid, r.meal_name
from tj_regist r;
