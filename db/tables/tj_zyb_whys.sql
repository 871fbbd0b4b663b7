create table tj_zyb_whys (
  tj_zyb_whys_id number(10) primary key,
  whys_no varchar2(50),
  whys_name varchar2(100) not null,
  whys_type_id number(10),
  use_state_id number(10),
  pym varchar2(100),
  "key" varchar2(100),
  place number(10),
  memo varchar2(200),
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_by number(10),
  create_time date,
  modify_by number(10),
  modify_time date
);
