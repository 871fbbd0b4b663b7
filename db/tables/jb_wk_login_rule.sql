create table jb_wk_login_rule (
  group_id number(10) primary key,
  wks_group_id number(10),
  time_interval_id number(10)
);
