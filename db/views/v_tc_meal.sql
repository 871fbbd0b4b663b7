create or replace view v_tc_meal as
select t.*, u.use_state_name, c.real_name create_by_name, m.real_name modify_by_name, y.meal_type_name, s.sex_name applysex_name
from tc_meal t
left join qt_use_state u on u.use_state_id = t.use_state_id
left join jb_worker_lst c on c.worker_id = t.create_by
left join jb_worker_lst m on m.worker_id = t.modify_by
left join tc_meal_type y on y.meal_type_id = t.meal_type_id
left join jb_sex_lst s on s.sex_id = t.applysex;
