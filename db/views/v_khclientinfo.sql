create or replace view v_khclientinfo as
select r.reg_id, r.barcode, r.reg_age, c.cid, c.ccode, c.name, c.sex_name, c.identity_card, k.mobile_code phone
from tj_regist r
join v_client_base_info c on c.cid = r.cid
join kh_client k on k.cid = r.cid;
