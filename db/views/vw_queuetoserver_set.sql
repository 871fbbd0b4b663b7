create or replace view vw_queuetoserver_set as
select t.auto_id, t.body_id, t.queue_id, b.body_name
from w_queuetoserver_set t
left join fw_serverbodys b on b.body_id = t.body_id;
