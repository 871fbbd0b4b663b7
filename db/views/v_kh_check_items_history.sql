create or replace view v_kh_check_items_history as
select v.cid, v.reg_id, v.barcode, v.ksnameid, v.item_name, v.check_rusult, v.check_result_flag_name, v.result_state, v.modify_by, v.check_time
from v_kh_check_items v;
