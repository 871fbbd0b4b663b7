create or replace view v_items_yl as
select * from v_items;
