create or replace view wv_need_send_sms as
select a.activity_id, a.description, s.phone_number, a.owning_worker_id
from w_activity_pointer_lst a
join w_short_message_lst s on s.activity_id = a.activity_id
where a.state_code = 0;
