create or replace view v_tj_zyb_result as
select t.*, w.whys_name, z.check_type
from tj_zyb_result t
left join tj_zyb_whys w on w.tj_zyb_whys_id = t.zyb_whys_id
left join kh_client_zyb z on z.regid = t.reg_id;
