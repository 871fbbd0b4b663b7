create or replace view v_lw_client_bookbyarrange as
select * from v_fendavio_client_reg_qiantai_yl;
