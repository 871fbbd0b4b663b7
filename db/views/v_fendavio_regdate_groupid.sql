create or replace view v_fendavio_regdate_groupid as
select rc.reg_id, rc.reg_date, rc.group_id from v_fendavio_reg_client rc;
