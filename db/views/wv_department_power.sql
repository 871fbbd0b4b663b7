create or replace view wv_department_power as
select t.*, d.depa_name, c.com_name
from w_department_power t
left join jb_department_lst d on d.depa_id = t.depa_id
left join tc_com c on c.com_id = t.com_id;
