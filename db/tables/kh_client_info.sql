create table kh_client_info (
  cid number(10) primary key,
  marriage_type_id number(10),
  nation_type_id number(10),
  country_type_id number(10),
  group_id number(10),
  address varchar2(200),
  technical_title number(10),
  identity_card varchar2(50),
  passport varchar2(50),
  memo varchar2(200),
  score number(10) default 0
);
