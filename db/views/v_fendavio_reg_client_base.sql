create or replace view v_fendavio_reg_client_base as
select rc.* from v_fendavio_reg_client rc;
