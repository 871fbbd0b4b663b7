create table wz_log (
  log_id number(10) primary key,
  wkid varchar2(200),
  wktype varchar2(200),
  worker_ip varchar2(200),
  log_type_id number(10),
  operate_type_id number(10),
  content_before_operate clob,
  content_after_operate clob,
  create_time date default sysdate
);
