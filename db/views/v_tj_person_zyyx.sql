create or replace view v_tj_person_zyyx as
select t.*, z.type_name, z.place jb_zyyxzb_type_place, k.window_place ks_place, i.window_place item_place
from tj_person_zyyx t
left join jb_zyyxzb_type z on z.jb_zyyxzb_type_id = t.jb_zyyxzb_type_id
left join xm_item k on k.item_id = t.ks_id
left join xm_item i on i.item_id = t.item_id;
