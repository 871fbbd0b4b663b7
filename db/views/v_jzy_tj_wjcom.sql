create or replace view v_jzy_tj_wjcom as
select k.ccode, r.barcode, g.reg_bar_gr_id, k.name, t.group_name, r.blood_time time, i.group_id, r.cid, r.reg_id,
       (select group_concat(c.com_name order by c.com_id separator ',') from tj_person_meal pm join tc_com c on c.com_id = pm.com_id
         where pm.reg_id = r.reg_id and nvl(pm.is_checked, 0) = 0 and pm.com_id in (select bc.com_id from cx_bar_gr_com bc where bc.bar_gr_id = g.bar_gr_id)) com_names,
       (select group_concat(c.com_name order by c.com_id separator ',') from tj_person_meal pm join tc_com c on c.com_id = pm.com_id
         where pm.reg_id = r.reg_id and pm.is_checked = 1 and pm.com_id in (select bc.com_id from cx_bar_gr_com bc where bc.bar_gr_id = g.bar_gr_id)) lis_com_names
from cx_reg_bar_group g
join tj_regist r on r.reg_id = g.reg_id
join kh_client k on k.cid = r.cid
left join kh_client_info i on i.cid = r.cid
left join tt_groups t on t.group_id = i.group_id
where exists (select 1 from tj_person_meal pm where pm.reg_id = r.reg_id and nvl(pm.is_checked, 0) = 0
               and pm.com_id in (select bc.com_id from cx_bar_gr_com bc where bc.bar_gr_id = g.bar_gr_id));
