create or replace view v_tj_is_pay_all as
select r.reg_id, case when exists (select 1 from tj_person_meal p where p.reg_id = r.reg_id and nvl(p.is_pay, 0) = 0) then 0 else 1 end is_pay_all
from tj_regist r;
