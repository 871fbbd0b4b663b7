create table ka_card (
  card_id number(10) primary key,
  card_code varchar2(50),
  card_type_detail_id number(10),
  card_state number(10),
  name varchar2(50),
  password varchar2(50),
  money number(12,2),
  real_money number(12,2),
  num_in_card varchar2(50),
  address varchar2(200),
  pov_down date,
  pov_up date,
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
