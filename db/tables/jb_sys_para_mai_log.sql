create table jb_sys_para_mai_log (
  sys_para_mai_id number(10) primary key,
  sys_para_id number(10),
  developer_id number(10),
  para_record_data varchar2(2000),
  create_time date default sysdate
);
