create or replace view v_goods_tj_check_items as
select t.check_item_id, t.reg_id, t.item_id, t.is_checked, t.is_giveup, t.check_result_flag_id, cast(t.check_time as datetime) check_time
from tj_check_item t;
