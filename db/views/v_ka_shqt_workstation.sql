create or replace view v_ka_shqt_workstation as
select * from v_fendavio_client_reg_qiantai_yl;
