create or replace view v_tt_groups_account as
select group_id, pym, group_name, father, place from tt_groups;
