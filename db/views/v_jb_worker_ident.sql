create or replace view v_jb_worker_ident as
select i.worker_id, i.specialty_id, i.discipline_id, i.academic_level_id, i.sex_id, i.birthday, i.email, i.create_time, i.remark
from jb_worker_ident i;
