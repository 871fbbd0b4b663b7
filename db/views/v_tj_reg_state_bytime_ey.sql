create or replace view v_tj_reg_state_bytime_ey as
select * from v_fendavio_client_reg_qiantai_yl;
