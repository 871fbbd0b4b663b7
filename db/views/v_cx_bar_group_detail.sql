create or replace view v_cx_bar_group_detail as
select * from v_cx_blood_record;
