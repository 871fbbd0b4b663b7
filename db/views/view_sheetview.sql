create or replace view view_sheetview as
select t.temp_sheet_id, t.report_templ_id, t.datasheet_id, m.report_id, m.report_templ_name tempname, d.datasheet_name, d.url, d.test_url, d.use_flag
from bb_rpt_template_datasheet t
join bb_rpt_template_lst m on m.report_templ_id = t.report_templ_id
join bb_datasheet_lst d on d.datasheet_id = t.datasheet_id;
