create or replace view v_fendavio_reg_client_pj_yl as
select c.*, r.reg_id, r.barcode, a.state_time pj_start_time, a.end_time pj_end_time,
       nvl(f.group_name, g.group_name) group_topname
from tj_regist r
join v_fendavio_client c on c.cid = r.cid
left join tj_arrange a on a.arrange_id = r.arrange_id
left join tt_groups g on g.group_id = c.group_id
left join tt_groups f on f.group_id = g.father;
