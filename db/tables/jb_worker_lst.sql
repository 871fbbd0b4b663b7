create table jb_worker_lst (
  worker_id number(10) primary key,
  worker_name varchar2(50),
  real_name varchar2(50),
  pwd varchar2(100),
  depa_id number(10),
  use_state_id number(10),
  group_id number(10),
  password varchar2(100),
  use_flag number(10) default 1,
  use_key varchar2(200),
  worker_es blob,
  create_time date default sysdate
);
