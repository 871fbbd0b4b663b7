create table jb_version_lst (
  system_version_id number(10) primary key,
  version_no varchar2(200),
  use_flag number(10) default 1,
  update_time date,
  end_date date,
  serial_no varchar2(200),
  user_name varchar2(200),
  developer_id number(10),
  remark varchar2(2000)
);
