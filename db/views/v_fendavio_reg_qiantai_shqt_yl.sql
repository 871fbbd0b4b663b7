create or replace view v_fendavio_reg_qiantai_shqt_yl as
select * from v_fendavio_client_reg_qiantai_yl;
