create or replace view v_hand as
select h.*, h.create_time hand_time, decode(h.is_has_x, 1, '有', '无') is_has_x_ch, t.hand_type_name, w.worker_name, w.real_name,
       v.barcode, v.reg_age, v.meal_name, v.ccode, v.name, v.sex_name, v.identity_card, v.dwid, v.group_id
from ex_hand h
left join ex_hand_type t on t.hand_type_id = h.hand_type_id
left join jb_worker_lst w on w.worker_id = h.create_by
left join v_reg_client v on v.reg_id = h.reg_id;
