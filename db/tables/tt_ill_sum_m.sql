create table tt_ill_sum_m (
  ill_sum_m_id number(10) primary key,
  create_by number(10),
  ill_sum_m_type_id number(10),
  content varchar2(4000),
  memo varchar2(200),
  modify_by number(10),
  use_state_id number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date,
  type varchar2(200)
);
