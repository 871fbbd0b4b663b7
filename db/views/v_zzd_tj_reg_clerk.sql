create or replace view v_zzd_tj_reg_clerk as
select reg_id, clerk_code, clerk_name from tj_reg_clerk;
