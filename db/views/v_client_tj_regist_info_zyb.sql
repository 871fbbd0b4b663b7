create or replace view v_client_tj_regist_info_zyb as
select v.*, z.check_type, z.working_age
from v_client_tj_regist_info_1 v
left join kh_client_zyb z on z.regid = v.reg_id;
