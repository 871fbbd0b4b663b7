create table tj_m_arrange (
  m_arrange_id number(10) primary key,
  worker_id number(10),
  state_time date,
  end_time date,
  use_state_id number(10) default 1,
  place number(10),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate
);
