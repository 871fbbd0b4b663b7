create or replace view view_bb_rpt_template_url as
select t.report_templ_id, t.url, t.use_state_id, r.report_type_id
from bb_rpt_template_lst t
join bb_report_lst r on r.report_id = t.report_id;
