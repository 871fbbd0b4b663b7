-- The registrations of a group report's range (NewGroupReportBF, NewDetailGroupReportBF): a work table that each session
-- empties, fills and reads for itself, as Oracle's global temporary table keeps its rows. MariaDB has no such table, so a
-- session sees, writes and deletes here only its own rows of tt_report_temp_rows.
create or replace view tt_report_temp as
select reg_id from tt_report_temp_rows where session_id = connection_id();
