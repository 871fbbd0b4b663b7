create table tt_analyse_m (
  ill_analyse_m_id number(10) primary key,
  analyse_m_type_id number(10),
  content varchar2(4000),
  use_state_id number(10) default 1,
  place number(10),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
