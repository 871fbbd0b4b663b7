create or replace view v_fendavio_reg_client_pj as
select * from v_fendavio_reg_client_pj_yl;
