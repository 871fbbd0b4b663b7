create or replace view vjk_customers as
select c.cus_id, c.per_sortcls_id, '' per_sortlcls_name, s.sex_name, c.sex_id, c.jk_cus_type_id, '' type_name, c.cus_code, c.cus_name,
       c.birthday, c.pym, c.id_card, c.phone, c.mobile, c.email, c.qq, c.address, c.place, c.memo, c.create_time, c.modify_time,
       c.create_by_id, c.modify_by_id, c.use_flag
from jk_customers c
left join jb_sex_lst s on s.sex_id = c.sex_id;
