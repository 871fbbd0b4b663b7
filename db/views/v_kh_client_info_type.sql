create or replace view v_kh_client_info_type as
select * from kh_client_info_type;
