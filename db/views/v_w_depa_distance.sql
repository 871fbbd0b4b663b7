create or replace view v_w_depa_distance as
select t.*, d.depa_name, g.depa_name target_depa_name
from w_depa_distance t
left join jb_department_lst d on d.depa_id = t.depa_id
left join jb_department_lst g on g.depa_id = t.target_depa_id;
