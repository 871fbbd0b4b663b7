create table tj_zyb_zyjj (
  tj_zyb_zyjj_id number(10) primary key,
  tj_zyb_whys_id number(10),
  zyjj_name varchar2(200) not null,
  place number(10),
  memo varchar2(200),
  is_show number(10) default 1
);
