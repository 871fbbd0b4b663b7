create or replace view v_fendavio_regid_sex as
select rc.* from v_fendavio_reg_client rc;
