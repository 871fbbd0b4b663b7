-- The rows of tt_report_temp, each with the session that wrote it.
create table tt_report_temp_rows (
  reg_id number(10),
  session_id number(20) default connection_id()
);
