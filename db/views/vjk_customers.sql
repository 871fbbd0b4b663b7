create or replace view vjk_customers as
select c.cus_id, c.per_sortcls_id, '' per_sortlcls_name, s.sex_name, c.sex_id, c.jk_cus_type_id, '' type_name, c.cus_code, c.cus_name,
       c.birthday, c.pym, c.id_card, c.phone, c.mobile, c.email, c.qq, c.address, c.place, c.memo, c.create_time, c.modify_time,
       c.create_by_id, c.modify_by_id, c.use_flag, rt.eval_type_id, rt.eval_type_name, i.group_id, g.group_name
from jk_customers c
left join jb_sex_lst s on s.sex_id = c.sex_id
left join jk_cus_register cr on cr.register = (select max(x.register) from jk_cus_register x where x.cus_id = c.cus_id)
left join jk_register_type rt on rt.eval_type_id = cr.eval_type_id
left join kh_client k on k.ccode = c.cus_code
left join kh_client_info i on i.cid = k.cid
left join tt_groups g on g.group_id = i.group_id;
