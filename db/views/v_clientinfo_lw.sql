create or replace view v_clientinfo_lw as
select * from v_fendavio_client;
