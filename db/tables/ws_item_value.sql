create table ws_item_value (
  id number(10) primary key,
  barcode varchar2(50),
  check_result varchar2(200),
  doc_name varchar2(50),
  tdate date,
  item_name varchar2(100),
  up varchar2(50),
  down varchar2(50),
  updown varchar2(50),
  result_state varchar2(50),
  sh_doc_name varchar2(50),
  unit varchar2(50),
  summary varchar2(2000),
  create_time date
);
