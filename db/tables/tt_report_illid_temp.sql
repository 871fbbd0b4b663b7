create table tt_report_illid_temp (
  illid number(10)
);
