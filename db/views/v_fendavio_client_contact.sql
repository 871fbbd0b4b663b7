create or replace view v_fendavio_client_contact as
select c.*, t.contact_type_id, t.content phone
from kh_client_contact t
join v_fendavio_client c on c.cid = t.cid;
