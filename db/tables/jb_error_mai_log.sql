create table jb_error_mai_log (
  error_mai_log_id number(10) primary key,
  error_id number(10),
  error_record_data varchar2(4000),
  developer_id number(10),
  create_time date default sysdate
);
