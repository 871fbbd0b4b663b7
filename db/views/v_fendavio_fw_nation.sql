create or replace view v_fendavio_fw_nation as
select * from kh_nation_type;
