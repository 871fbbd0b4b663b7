create or replace view v_xm_item_for_comfrm as
select item_id, item_name, note_type_id, note_type_name, father, price, discount, pym from v_items where use_state_id = 1;
