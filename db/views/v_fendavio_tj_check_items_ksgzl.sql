create or replace view v_fendavio_tj_check_items_ksgzl as
select * from v_fendavio_tj_check_items;
