create or replace view v_tt_gr_batch_all as
select * from v_tt_gr_batch;
