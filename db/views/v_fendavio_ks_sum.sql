create or replace view v_fendavio_ks_sum as
select s.reg_id, s.item_id ksnameid, s.modify_by, d.sum_content, d.place
from tj_ks_summary s
join tj_ks_sumary_detail d on d.ks_summary_id = s.ks_summary_id;
