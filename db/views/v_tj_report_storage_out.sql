create or replace view v_tj_report_storage_out as
select s.*, r.barcode, r.cid, c.name, b.group_id 团体ID, g.group_name 团体名称, s.report_state 报表状态ID, s.out_time 领取时间, br.gr_batch_id batchid
from tj_report_storage s
left join tj_regist r on r.reg_id = s.reg_id
left join kh_client c on c.cid = r.cid
left join tt_gr_batchl_reg br on br.reg_id = s.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id
left join tt_groups g on g.group_id = b.group_id where s.report_state in (1, 3);
