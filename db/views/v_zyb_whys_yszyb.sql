create or replace view v_zyb_whys_yszyb as
select b.*, r.zyb_result_type, r.zyb_result_name, r.zyb_result_name 疑似职业病名称, r.check_date, w.whys_name
from v_tj_zyb_reg_client_base b
join tj_zyb_result r on r.reg_id = b.reg_id
left join tj_zyb_whys w on w.tj_zyb_whys_id = r.zyb_whys_id
where r.zyb_result_type = 2;
