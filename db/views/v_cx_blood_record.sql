create or replace view v_cx_blood_record as
select v.ccode, v.barcode, v.check_in_no, v.name, v.sex_name, v.reg_age, v.reg_id, v.bar_gr_name, v.tube_clour_type_name, v.bar_gr_type_id,
       v.bar_gr_type_name, v.reg_bar_gr_id, v.com_names, v.tube_bar bube_code, b.blood_rec_id, b.create_by, b.blood_time, b.is_print,
       b.print_date, b.place, b.memo
from cx_blood_record b
join v_cx_reg_bar_group_show v on v.reg_bar_gr_id = b.reg_bar_gr_id;
