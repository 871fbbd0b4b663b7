create or replace view wv_need_send_email as
select a.activity_id, a.subject, a.description, e.sender, e.to_recipients, e.delivery_receipt_requested, e.read_receipt_requested,
       e.delivery_attempts, e.mime_type, e.compressed, e.tracking_token, e.notifications, a.owning_worker_id
from w_activity_pointer_lst a
join w_email_lst e on e.activity_id = a.activity_id
where a.state_code = 0;
