create or replace view v_new_reg_base as
select rc.* from v_fendavio_reg_client rc;
