create table jb_wk_extend_info_lst (
  worker_extend_info_id number(10) primary key,
  worker_id number(10),
  info_type_id number(10),
  info_content varchar2(2000),
  wor_worker_id number(10),
  create_time date default sysdate
);
