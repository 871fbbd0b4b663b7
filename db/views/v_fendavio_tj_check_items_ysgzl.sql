create or replace view v_fendavio_tj_check_items_ysgzl as
select * from v_fendavio_tj_check_items;
