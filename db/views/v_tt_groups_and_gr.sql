create or replace view v_tt_groups_and_gr as
select * from v_tt_groups;
