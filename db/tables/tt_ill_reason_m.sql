create table tt_ill_reason_m (
  ill_reason_m_id number(10) primary key,
  create_by number(10),
  ill_name varchar2(200),
  reason varchar2(4000),
  memo varchar2(200),
  modify_by number(10),
  use_state_id number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
