create or replace view v_tc_com_isshow as
select t.*, y.com_type_name
from tc_com t
left join tc_com_type y on y.com_type_id = t.com_type_id
where t.is_show = 1;
