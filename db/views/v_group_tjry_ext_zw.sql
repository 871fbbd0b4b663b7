create or replace view v_group_tjry_ext_zw as
select b.group_name, b.group_id, b.marriage_type_name, b.nation_type_name, b.country_type_name, b.cid, b.name, b.birthday, b.sex_name,
       e.info_type_id, i.info_type_name, e.ext_info_content
from v_client_base_info b
join kh_client_ext_info e on e.cid = b.cid
left join kh_client_info_type i on i.info_type_id = e.info_type_id;
