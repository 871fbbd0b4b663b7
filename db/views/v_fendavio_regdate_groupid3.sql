create or replace view v_fendavio_regdate_groupid3 as
select rc.* from v_fendavio_reg_client rc;
