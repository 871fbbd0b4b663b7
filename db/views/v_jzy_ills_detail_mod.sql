create or replace view v_jzy_ills_detail_mod as
select detial_name, ills_name from v_ill_detail;
