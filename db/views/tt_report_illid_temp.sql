-- The diseases chosen for a detailed group report (NewDetailGroupReportBF): a work table that each session empties,
-- fills and reads for itself, as Oracle's global temporary table keeps its rows. MariaDB has no such table, so a
-- session sees, writes and deletes here only its own rows of tt_report_illid_temp_rows.
create or replace view tt_report_illid_temp as
select illid from tt_report_illid_temp_rows where session_id = connection_id();
