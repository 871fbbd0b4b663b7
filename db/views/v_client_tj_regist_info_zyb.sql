create or replace view v_client_tj_regist_info_zyb as
select v.*, j.jclb_name check_type, z.working_age
from v_client_tj_regist_info_1 v
left join kh_client_zyb z on z.regid = v.reg_id
left join tj_zyb_jclb j on j.tj_zyb_jclbid = z.check_type;
