create or replace view v_sys_para_typeandpara_lis as
select t.parameter_type_name, p.parameter_type_id, t.father, t.place, t.memo, t.pym, t."key", p.para_id, p.para_name, p.para_code,
       p.parent_id, p.order_id, p.para_values, p.state, p.remark
from jb_sys_para_lst p
left join jb_para_type t on t.parameter_type_id = p.parameter_type_id;
