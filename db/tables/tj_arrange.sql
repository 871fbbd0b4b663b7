create table tj_arrange (
  arrange_id number(10) primary key,
  use_state_id number(10),
  create_by number(10),
  modify_by number(10),
  state_time date,
  end_time date,
  memo varchar2(200),
  place number(10)
);
