-- The clients named in a group report's disease lists (NewGroupReportBF, NewDetailGroupReportBF): a work table that each
-- session empties, fills and reads for itself, as Oracle's global temporary table keeps its rows. MariaDB has no such
-- table, so a session sees, writes and deletes here only its own rows of tt_report_cid_temp_rows.
create or replace view tt_report_cid_temp as
select cid from tt_report_cid_temp_rows where session_id = connection_id();
