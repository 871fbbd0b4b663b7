create or replace view v_sf_pay_kind as
select k.*, u.use_state_name
from sf_pay_kind k
left join qt_use_state u on u.use_state_id = k.use_state_id;
