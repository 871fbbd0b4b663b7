create or replace view vjk_para_paratype as
select p.para_id, p.para_type_id, t.parameter_type_name para_type_name, p.para_name, p.para_code, p.father, p.place, p.para_value, p.memo,
       p.create_time, p.modify_time, p.create_by_id, p.modify_by_id, p.use_flag
from jk_sys_para p
left join jb_para_type t on t.parameter_type_id = p.para_type_id;
