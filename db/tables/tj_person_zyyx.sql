create table tj_person_zyyx (
  person_zyyx_id number(10) primary key,
  reg_id number(10),
  item_id number(10),
  ks_id number(10),
  ks_name varchar2(100),
  item_name varchar2(100),
  check_result varchar2(2000),
  error_result varchar2(2000),
  jb_zyyxzb_type_id number(10),
  modify_by number(10),
  modify_time date default sysdate
);
