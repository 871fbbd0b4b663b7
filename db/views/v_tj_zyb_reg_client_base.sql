create or replace view v_tj_zyb_reg_client_base as
select v.reg_id, v.ccode, v.barcode, v.name, v.sex_name, m.marriage_type_name, v.reg_age, v.group_id, z.check_type
from v_reg_client v
join kh_client_zyb z on z.regid = v.reg_id
left join kh_client_info i on i.cid = v.cid
left join kh_marriage_type m on m.marriage_type_id = i.marriage_type_id;
