create or replace view view_bb_rpt_properties as
select t.*, r.report_name, y.report_prop_type_name
from bb_rpt_properties t
left join bb_report_lst r on r.report_id = t.report_id
left join bb_rpt_property_type_lst y on y.report_prop_type_id = t.report_prop_type_id;
