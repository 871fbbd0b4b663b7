create or replace view xts_tj_check_item as
select t.reg_id, r.reg_age, k.sex_id, t.item_id, t.is_giveup, t.check_result_flag_id, t.result_state, t.check_rusult
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join kh_client k on k.cid = r.cid;
