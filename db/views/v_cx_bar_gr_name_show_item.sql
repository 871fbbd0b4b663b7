create or replace view v_cx_bar_gr_name_show_item as
select t.*, j0.bar_gr_show_item_name
from cx_bar_gr_name_show_item t
left join cx_bar_gr_show_item j0 on j0.bar_gr_show_item_id = t.bar_gr_show_item_id;
