create or replace view v_account_group_md_lw as
select * from v_account_group_md where nvl(check_state_id, 23) <> 23;
