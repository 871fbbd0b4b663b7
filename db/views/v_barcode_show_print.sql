create or replace view v_barcode_show_print as
select g.reg_bar_gr_id, r.reg_id, r.barcode, r.reg_age, r.card_code, k.name, s.sex_name, i.identity_card, i.address, m.marriage_type_name,
       gr.group_name, f.group_name group_father_name, f.group_name father_name,
       (select group_concat(c.com_name order by c.com_id separator ',') from tj_person_meal pm join tc_com c on c.com_id = pm.com_id
         where pm.reg_id = r.reg_id and (g.bar_gr_id is null or pm.com_id in (select bc.com_id from cx_bar_gr_com bc where bc.bar_gr_id = g.bar_gr_id))) com_names,
       (select group_concat(pm.com_id order by pm.com_id separator ',') from tj_person_meal pm
         where pm.reg_id = r.reg_id and (g.bar_gr_id is null or pm.com_id in (select bc.com_id from cx_bar_gr_com bc where bc.bar_gr_id = g.bar_gr_id))) com_ids,
       (select max(i.item_kind_id) from cx_bar_gr_com bc join tc_com_detail d on d.com_id = bc.com_id join xm_item i on i.item_id = d.item_id
         where bc.bar_gr_id = g.bar_gr_id) kind_id,
       g.bar_gr_id, b."key", b.place, k.ccode, nvl(b.can_del, 1) can_del, k.client_class_id, b.bar_gr_type_id, k.outpatientno
from tj_regist r
join kh_client k on k.cid = r.cid
left join kh_client_info i on i.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join kh_marriage_type m on m.marriage_type_id = i.marriage_type_id
left join tt_groups gr on gr.group_id = i.group_id
left join tt_groups f on f.group_id = gr.father
left join cx_reg_bar_group g on g.reg_id = r.reg_id
left join cx_bar_group b on b.bar_gr_id = g.bar_gr_id;
