create or replace view v_tj_zyb_whys as
select t.*, y.whystype_name, u.use_state_name
from tj_zyb_whys t
left join tj_zyb_whystype y on y.tj_zyb_whystype_id = t.whys_type_id
left join qt_use_state u on u.use_state_id = t.use_state_id;
