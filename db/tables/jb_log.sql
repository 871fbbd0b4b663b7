create table jb_log (
  log_id number(10) primary key,
  operate_type_id number(10),
  log_type_id number(10),
  worker_id number(10),
  wks_id number(10),
  worker_name varchar2(50),
  worker_ip varchar2(50),
  content_before_operate clob,
  content_after_operate clob,
  create_time date default sysdate
);
