create or replace view v_ka_client_account_yl as
select r.cid, k.ccode, k.name, r.card_code, kc.card_state use_state_id, r.create_by, r.modify_by, r.memo, r.create_time, r.modify_time
from tj_regist r
join kh_client k on k.cid = r.cid
left join ka_card kc on kc.card_code = r.card_code
where r.card_code is not null;
