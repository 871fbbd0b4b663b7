create or replace view v_xm_summary as
select s.*, s.item_id ksnameid, i.item_name ksname, decode(s.is_zyyxzb, 1, '是', '否') is_zyyxzb_name, z.type_name, c.check_result_flag_name
from xm_summary s
left join xm_item i on i.item_id = s.item_id
left join jb_zyyxzb_type z on z.jb_zyyxzb_type_id = s.jb_zyyxzb_type_id
left join xm_check_result_state c on c.check_result_flag_id = s.check_result_flag_id;
