create or replace view v_tt_gr_batch_regist_client_yl as
select * from v_tt_gr_batch_regist_client;
