create or replace view vw_roletoqueue as
select t.auto_id, t.role_id, t.queue_id, q.name
from w_roletoqueue t
left join w_queue_lst q on q.queue_id = t.queue_id;
