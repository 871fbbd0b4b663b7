create or replace view v_is_blood_record as
select blood_rec_id, reg_id, barcode, bar_gr_type_id from v_cx_blood_record;
