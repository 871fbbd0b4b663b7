create or replace view v_fendavio_tj_reg as
select r.*, t.trade_type_name, s.check_state_name
from tj_regist r
left join tj_trade_type t on t.trade_type_id = r.trade_type_id
left join tj_check_state s on s.check_state_id = r.check_state_id;
