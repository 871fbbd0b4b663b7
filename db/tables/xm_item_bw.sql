create table xm_item_bw (
  xm_item_bw_id number(10) primary key,
  item_id number(10),
  bw_name varchar2(100),
  place number(10),
  isshow number(10),
  xgr number(10),
  time date
);
