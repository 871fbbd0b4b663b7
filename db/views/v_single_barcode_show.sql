create or replace view v_single_barcode_show as
select p.*, p.com_ids items, (select g.create_time from cx_reg_bar_group g where g.reg_bar_gr_id = p.reg_bar_gr_id) modify_time
from v_barcode_show_print p;
