create or replace view v_fendavio_check_item_state_tjjgcx as
select t.* from v_fendavio_check_item_state t;
