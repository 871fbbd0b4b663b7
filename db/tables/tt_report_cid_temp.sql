create table tt_report_cid_temp (
  cid number(10)
);
