create or replace view v_w_depa_prerequisite as
select t.*, d.depa_name, p.depa_name prep_depa_name
from w_depa_prerequisite t
left join jb_department_lst d on d.depa_id = t.depa_id
left join jb_department_lst p on p.depa_id = t.prep_depa_id;
