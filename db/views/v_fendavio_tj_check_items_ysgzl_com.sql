create or replace view v_fendavio_tj_check_items_ysgzl_com as
select * from v_fendavio_tj_check_items;
