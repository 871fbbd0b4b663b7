-- The rows of come_person, each with the session that wrote it.
create table come_person_rows (
  reg_id number(10),
  session_id number(20) default connection_id()
);
