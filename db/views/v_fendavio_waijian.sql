create or replace view v_fendavio_waijian as
select t.reg_id, t.com_id, t.is_checked, t.modify_time, t.pay_price, c.com_name, k.name,
       decode(b.group_id, null, '散客', '团体') kh_type,
       case when f.group_name is null then g.group_name else f.group_name || '-' || g.group_name end group_name_all
from tj_person_meal t
join tj_regist r on r.reg_id = t.reg_id
left join kh_client k on k.cid = r.cid
left join tc_com c on c.com_id = t.com_id
left join tt_gr_batchl_reg l on l.reg_id = t.reg_id
left join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join tt_groups f on f.group_id = g.father;
