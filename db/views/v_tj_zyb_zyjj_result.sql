create or replace view v_tj_zyb_zyjj_result as
select t.*, z.check_type from tj_zyb_zyjj_result t
left join kh_client_zyb z on z.regid = t.reg_id;
