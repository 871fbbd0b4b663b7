create or replace view view_bb_rpt_templ_ as
select t.report_templ_id, t.report_templ_name, t.url, t.use_state_id, t.place, r.report_id, r.report_name, r.report_type_id
from bb_rpt_template_lst t
join bb_report_lst r on r.report_id = t.report_id;
