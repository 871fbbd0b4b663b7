create or replace view v_client_certificate_info as
select t.cid, c.ccode, t.client_certificate_type_id, ty.client_certificate_type_name, t.certificate_code
from kh_client_certificate t
join kh_client c on c.cid = t.cid
left join kh_client_certificate_type ty on ty.client_certificate_type_id = t.client_certificate_type_id;
