create or replace view v_client_contact_info as
select t.cid, c.ccode, ty.contact_type_name, t.contact_type_id, t.content
from kh_client_contact t
join kh_client c on c.cid = t.cid
left join tt_contact_type ty on ty.contact_type_id = t.contact_type_id;
