create or replace view v_client_tj_regist_info_1 as
select c.cid, c.ccode, c.name, r.barcode, r.reg_id, r.discount, r.card_code, r.check_times, r.reg_age,
       a.auditing_state_name, r.create_time, t.trade_type_name, i.check_in_no, i.check_in_date
from tj_regist r
join kh_client c on c.cid = r.cid
left join tj_auditing_state a on a.auditing_state_id = r.auditing_state_id
left join tj_trade_type t on t.trade_type_id = r.trade_type_id
left join tj_check_in i on i.reg_id = r.reg_id;
