create or replace view view_bb_rpt_template_lst as
select t.*, r.report_name, y.report_type_name, r.report_type_id
from bb_rpt_template_lst t
left join bb_report_lst r on r.report_id = t.report_id
left join bb_rpt_type_lst y on y.report_type_id = r.report_type_id;
