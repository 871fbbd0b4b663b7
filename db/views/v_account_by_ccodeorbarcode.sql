create or replace view v_account_by_ccodeorbarcode as
select k.ccode, 1 is_default_account, a.account_id, a.account_code, r.barcode, i.identity_card
from kh_client k
join sf_account a on a.account_code = k.ccode
left join tj_regist r on r.cid = k.cid
left join kh_client_info i on i.cid = k.cid;
