create or replace view v_single_barcode_mealcoms_add as
select p.*
from v_barcode_show_print p
where exists (select 1 from tj_person_meal pm where pm.reg_id = p.reg_id and pm.memo = '+'
               and (p.bar_gr_id is null or pm.com_id in (select bc.com_id from cx_bar_gr_com bc where bc.bar_gr_id = p.bar_gr_id)));
