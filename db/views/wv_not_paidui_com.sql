create or replace view wv_not_paidui_com as
select m.reg_id, m.com_id
from tj_person_meal m
where nvl(m.is_refund, 0) = 0 and exists (select 1 from w_department_power w where w.com_id = m.com_id);
