create or replace view v_tt_groups_account as
select * from v_tt_groups;
