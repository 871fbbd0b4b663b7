create or replace view v_fendavio_tj_reg as
select r.*, st.check_state_name, ps.print_state_name, gb.guide_back_state_name, au.auditing_state_name, tt.trade_type_name,
       cw.real_name create_by_name, mw.real_name modify_by_name
from tj_regist r
left join tj_check_state st on st.check_state_id = r.check_state_id
left join tj_print_state ps on ps.print_state_id = r.print_state_id
left join tj_guide_b_state gb on gb.guide_back_state_id = r.guide_b_state_id
left join tj_auditing_state au on au.auditing_state_id = r.auditing_state_id
left join tj_trade_type tt on tt.trade_type_id = r.trade_type_id
left join jb_worker_lst cw on cw.worker_id = r.create_by
left join jb_worker_lst mw on mw.worker_id = r.modify_by;
