create or replace view wv_not_check_com as
select m.reg_id, m.com_id
from tj_person_meal m
where nvl(m.is_checked, 0) = 0 and nvl(m.is_refund, 0) = 0 and nvl(m.use_state_id, 1) = 1;
