create or replace view v_jb_error_lst as
select e.*, d.error_detail_type_name, y.error_type_name
from jb_error_lst e
left join jb_error_detail_type d on d.error_detail_type_id = e.error_detail_type_id
left join jb_error_type_lst y on y.error_type_id = e.error_type_id;
