create or replace view v_zyb_zyjj_zyjjz as
select b.*, r.zyjj_id, r.zyjj_name, r.zyjj_name 职业禁忌症, r.whys_name, r.check_date
from v_tj_zyb_reg_client_base b
join tj_zyb_zyjj_result r on r.reg_id = b.reg_id;
