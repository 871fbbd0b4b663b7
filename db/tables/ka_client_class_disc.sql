create table ka_client_class_disc (
  client_class_disc_id number(10) primary key,
  client_discount_type_id number(10),
  client_class_id number(10),
  create_by number(10),
  use_state_id number(10),
  memo varchar2(200),
  is_has_time number(10),
  is_has_year number(10),
  start_time varchar2(50),
  end_time varchar2(50),
  score_coefficient number(12,2),
  modify_by number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
