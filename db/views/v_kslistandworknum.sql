create or replace view v_kslistandworknum as
select s.reg_id, s.item_id ksnameid, k.item_name ksname, s.modify_time
from tj_ks_summary s
join xm_item k on k.item_id = s.item_id;
