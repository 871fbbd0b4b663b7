create or replace view v_zj_m_advice as
select t.*, i.item_name, i.window_place, i.report_place, i.place xm_item_place, a.advice_type_name, u.use_state_name
from zj_m_advice t
left join xm_item i on i.item_id = t.item_id
left join zj_advice_type a on a.advice_type_id = t.advice_type_id
left join qt_use_state u on u.use_state_id = t.use_state_id;
