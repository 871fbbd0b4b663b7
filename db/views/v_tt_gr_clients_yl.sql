create or replace view v_tt_gr_clients_yl as
select * from v_tt_gr_clients;
