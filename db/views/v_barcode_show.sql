create or replace view v_barcode_show as
select p.*, (select max(ci.check_in_no) from tj_check_in ci where ci.reg_id = p.reg_id) check_in_no
from v_barcode_show_print p;
