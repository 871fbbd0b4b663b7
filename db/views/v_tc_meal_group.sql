create or replace view v_tc_meal_group as
select m.meal_id, m.meal_name, m.applysex, s.sex_name applysex_name, m.marriage_type_id, mt.marriage_type_name,
       m.client_class_id, cc.class_name, m.age_start, m.age_end, m.group_id, g.group_name, m.gr_batch_id,
       b.grbatch, m.is_usedate, m.usedate_start, m.usedate_end, m.free_quota
from tc_meal m
join tt_groups g on g.group_id = m.group_id
left join jb_sex_lst s on s.sex_id = m.applysex
left join kh_marriage_type mt on mt.marriage_type_id = m.marriage_type_id
left join ka_client_class cc on cc.client_class_id = m.client_class_id
left join tt_gr_batch b on b.gr_batch_id = m.gr_batch_id;
