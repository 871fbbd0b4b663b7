create table tt_analyse_m (
  ill_analyse_m_id number(10) primary key,
  create_by number(10),
  analyse_m_type_id number(10),
  content varchar2(4000),
  memo varchar2(200),
  modify_by number(10),
  use_state_id number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
