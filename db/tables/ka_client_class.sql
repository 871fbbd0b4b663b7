create table ka_client_class (
  client_class_id number(10) primary key,
  client_class_type_id number(10),
  create_by number(10),
  use_state_id number(10),
  memo varchar2(200),
  can_del number(10) default 1,
  class_name varchar2(200),
  modify_by number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
