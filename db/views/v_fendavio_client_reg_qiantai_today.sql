create or replace view v_fendavio_client_reg_qiantai_today as
select * from v_fendavio_client_reg_qiantai_yl;
