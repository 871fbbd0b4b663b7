create or replace view v_fendavio_check_item_result as
select v.*, k.report_place ksreport_place, i.place, v.right_key_type_id window_type_id
from v_kh_check_items v
join xm_item i on i.item_id = v.item_id
left join xm_item k on k.item_id = v.ksnameid;
