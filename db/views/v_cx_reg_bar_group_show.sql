create or replace view v_cx_reg_bar_group_show as
select g.reg_bar_gr_id, r.reg_id, r.cid, r.barcode, r.reg_age, k.ccode, k.name, s.sex_name,
       b.bar_gr_id, b.bar_gr_name, b.place, b.bar_gr_type_id, bt.bar_gr_type_name, tc.tube_clour_type_name,
       (select max(bb.bube_bar) from cx_blood_bar_bube_bar bb where bb.blood_bar = concat(g.reg_bar_gr_id, '')) tube_bar,
       (select group_concat(c.com_name order by c.com_id separator ',') from tj_person_meal pm join tc_com c on c.com_id = pm.com_id
         where pm.reg_id = r.reg_id and pm.com_id in (select bc.com_id from cx_bar_gr_com bc where bc.bar_gr_id = b.bar_gr_id)) com_names,
       (select max(i.item_kind_id) from cx_bar_gr_com bc join tc_com_detail d on d.com_id = bc.com_id join xm_item i on i.item_id = d.item_id
         where bc.bar_gr_id = b.bar_gr_id) kind_id,
       (select max(ci.check_in_no) from tj_check_in ci where ci.reg_id = r.reg_id) check_in_no
from cx_reg_bar_group g
join tj_regist r on r.reg_id = g.reg_id
join kh_client k on k.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join cx_bar_group b on b.bar_gr_id = g.bar_gr_id
left join cx_bar_gr_type bt on bt.bar_gr_type_id = b.bar_gr_type_id
left join cx_tube_clour_type tc on tc.tube_clour_type_id = b.tube_clour_type_id;
