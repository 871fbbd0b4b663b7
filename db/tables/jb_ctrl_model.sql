create table jb_ctrl_model (
  ctrl_mdl_id number(10) primary key,
  name_on_ctrl varchar2(200),
  ctrl_name varchar2(200),
  father number(10),
  memo varchar2(2000),
  place number(10),
  pym varchar2(200),
  "key" varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
