create table tj_ks_summary (
  ks_summary_id number(10) primary key,
  item_id number(10),
  reg_id number(10),
  create_by number(10),
  modify_by number(10),
  use_state_id number(10) default 1,
  create_time date default sysdate,
  modify_time date
);
