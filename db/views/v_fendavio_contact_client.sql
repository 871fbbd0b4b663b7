create or replace view v_fendavio_contact_client as
select c.*, t.client_contact_id, t.contact_type_id, t.content
from kh_client_contact t
join v_fendavio_client c on c.cid = t.cid;
