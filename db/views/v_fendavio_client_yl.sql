create or replace view v_fendavio_client_yl as
select c.*, k.place, k.modify_by, k.create_by, u.client_use_state_name
from v_fendavio_client c
join kh_client k on k.cid = c.cid
left join kh_client_use_state u on u.client_use_state_id = c.client_use_state_id;
