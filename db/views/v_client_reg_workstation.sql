create or replace view v_client_reg_workstation as
select * from v_fendavio_client_reg_qiantai_yl;
