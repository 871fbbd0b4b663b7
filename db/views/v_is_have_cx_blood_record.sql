create or replace view v_is_have_cx_blood_record as
select barcode, reg_age, reg_id, blood_rec_id from v_cx_blood_record;
