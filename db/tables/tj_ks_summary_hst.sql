create table tj_ks_summary_hst (
  ks_summary_hst_id number(10) primary key,
  create_by number(10),
  item_id number(10),
  reg_id number(10),
  use_state_id number(10) default 1,
  is_pigeonhole number(10) default 0,
  create_time date default sysdate
);
