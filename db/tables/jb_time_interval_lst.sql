create table jb_time_interval_lst (
  time_interval_id number(10) primary key,
  time_interval_name varchar2(200),
  type_id number(10),
  begin_date date,
  end_date date,
  aweek varchar2(200),
  begin_time varchar2(20),
  end_time varchar2(20),
  use_flag number(10) default 1
);
