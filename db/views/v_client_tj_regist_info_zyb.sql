create or replace view v_client_tj_regist_info_zyb as
select i.*, j.jclb_name check_type, z.working_age
from v_client_tj_regist_info i
left join kh_client_zyb z on z.regid = i.reg_id
left join tj_zyb_jclb j on j.tj_zyb_jclbid = z.check_type;
