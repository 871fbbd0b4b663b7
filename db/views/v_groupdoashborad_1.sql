create or replace view v_groupdoashborad_1 as
select g.group_id, g.group_name, g.father, count(distinct br.reg_id) allcount, count(distinct ci.reg_id) yescount
from tt_groups g
left join tt_gr_batch b on b.group_id = g.group_id
left join tt_gr_batchl_reg br on br.gr_batch_id = b.gr_batch_id
left join tj_check_in ci on ci.reg_id = br.reg_id
group by g.group_id, g.group_name, g.father;
