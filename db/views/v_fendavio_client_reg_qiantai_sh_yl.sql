create or replace view v_fendavio_client_reg_qiantai_sh_yl as
select * from v_fendavio_client_reg_qiantai_yl;
