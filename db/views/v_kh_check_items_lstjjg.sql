create or replace view v_kh_check_items_lstjjg as
select v.barcode, v.ksnameid, v.ksname, v.item_name, v.window_place, v.check_rusult, v.errreslut, v.check_result_flag_name,
       v.result_state, v.check_time, t.modify_by
from v_kh_check_items v
join tj_check_item t on t.check_item_id = v.check_item_id;
