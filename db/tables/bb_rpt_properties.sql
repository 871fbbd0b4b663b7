create table bb_rpt_properties (
  properties_id number(10) primary key,
  create_by number(10),
  modify_by number(10),
  use_state_id number(10),
  report_id number(10),
  report_prop_type_id number(10),
  memo varchar2(200),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
