create or replace view v_fendavio_jkzkhz as
select d.* from v_fendavio_zj_mc_detail d where d.ksnameid is not null;
