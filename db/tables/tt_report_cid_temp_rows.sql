-- The rows of tt_report_cid_temp, each with the session that wrote it.
create table tt_report_cid_temp_rows (
  cid number(10),
  session_id number(20) default connection_id()
);
