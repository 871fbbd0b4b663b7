create or replace view v_kh_check_items_yl as
select v.*, t.is_aftercheck aftercheck, t.report_after_check, t.importanttip, t.importanttipvalue, i.is_important_flag
from v_kh_check_items v
join tj_check_item t on t.check_item_id = v.check_item_id
join xm_item i on i.item_id = v.item_id;
