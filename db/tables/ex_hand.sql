create table ex_hand (
  hand_id number(10) primary key,
  hand_type_id number(10),
  reg_id number(10),
  hand_state number(10) default 1,
  is_has_x number(10) default 0,
  memo varchar2(200),
  place number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
