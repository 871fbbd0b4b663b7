create table w_special_dispose_num_lst (
  dispose_id number(10) primary key,
  reg_id number(10) not null,
  depa_id number(10),
  dispose_num number(10),
  status number(10) default 0,
  ksname varchar2(100),
  start_wait_time date default sysdate,
  worker_id number(10)
);
