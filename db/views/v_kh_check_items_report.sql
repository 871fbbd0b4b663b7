create or replace view v_kh_check_items_report as
select t.* from v_kh_check_items_for_baobiao t;
