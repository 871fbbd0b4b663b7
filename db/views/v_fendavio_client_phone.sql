create or replace view v_fendavio_client_phone as
select b.*, nvl2(f.group_name, f.group_name || '-', '') || b.group_name group_name_all, b.mobile_code phone, c.create_time,
       (select max(k.content) from kh_client_contact k where k.cid = b.cid and k.contact_type_id = 1) phone1,
       (select max(k.content) from kh_client_contact k where k.cid = b.cid and k.contact_type_id = 2) phone2
from v_client_base_info b
join kh_client c on c.cid = b.cid
left join tt_groups g on g.group_id = b.group_id
left join tt_groups f on f.group_id = g.father;
