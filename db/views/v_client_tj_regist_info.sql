create or replace view v_client_tj_regist_info as
select r.cid, k.ccode, k.name, r.barcode, r.reg_id, r.discount, r.card_code, r.check_times, r.reg_age, r.create_time,
       t.trade_type_name, ci.check_in_no, ci.check_in_sn, ci.check_in_date, r.memo, r.doctor_name, r.doctor_phone, r.baoxiao_type
from tj_regist r
join kh_client k on k.cid = r.cid
left join tj_trade_type t on t.trade_type_id = r.trade_type_id
left join tj_check_in ci on ci.reg_id = r.reg_id;
