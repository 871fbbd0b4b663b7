create or replace view v_client_ext_info_info as
select t.cid, c.ccode, t.info_type_id, ty.info_type_name, t.ext_info_content
from kh_client_ext_info t
join kh_client c on c.cid = t.cid
left join kh_client_info_type ty on ty.info_type_id = t.info_type_id;
