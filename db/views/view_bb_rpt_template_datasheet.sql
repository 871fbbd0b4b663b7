create or replace view view_bb_rpt_template_datasheet as
select t.*, m.report_templ_name tempname, d.datasheet_name
from bb_rpt_template_datasheet t
left join bb_rpt_template_lst m on m.report_templ_id = t.report_templ_id
left join bb_datasheet_lst d on d.datasheet_id = t.datasheet_id;
