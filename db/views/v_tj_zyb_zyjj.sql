create or replace view v_tj_zyb_zyjj as
select t.*, t.tj_zyb_whys_id 危害因素id, w.whys_name
from tj_zyb_zyjj t
left join tj_zyb_whys w on w.tj_zyb_whys_id = t.tj_zyb_whys_id;
