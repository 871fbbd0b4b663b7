create or replace view v_fendavio_zj_mc_diagonse_grjbhz as
select t.* from v_zj_mc_diagnose t;
