create or replace view v_km_tj_person_meal as
select p.reg_id, p.com_id, p.pay_price comprice, p.memo
from tj_person_meal p;
