create or replace view v_fendavio_check_item as
select k.name, t.*
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join kh_client k on k.cid = r.cid;
