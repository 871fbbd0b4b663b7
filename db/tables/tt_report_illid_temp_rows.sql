-- The rows of tt_report_illid_temp, each with the session that wrote it.
create table tt_report_illid_temp_rows (
  illid number(10),
  session_id number(20) default connection_id()
);
