create or replace view v_client_base_info_yl as
select * from v_client_base_info;
