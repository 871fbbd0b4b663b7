create or replace view view_bb_report_lst as
select t.*, y.report_type_name
from bb_report_lst t
left join bb_rpt_type_lst y on y.report_type_id = t.report_type_id;
