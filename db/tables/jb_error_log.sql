create table jb_error_log (
  error_log_id number(10) primary key,
  error_id number(10),
  worker_id number(10),
  create_time date default sysdate
);
