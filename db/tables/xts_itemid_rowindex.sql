create table xts_itemid_rowindex (
  sex_id number(10),
  item_id number(10),
  rowindex number(10),
  result_state varchar2(50),
  check_rusult varchar2(2000)
);
