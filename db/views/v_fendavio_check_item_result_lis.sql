create or replace view v_fendavio_check_item_result_lis as
select t.* from v_fendavio_check_item_result t
where exists (select 1 from xm_item_lis l where l.item_id = t.item_id);
