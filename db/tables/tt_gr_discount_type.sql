create table tt_gr_discount_type (
  gr_discount_type_id number(10) primary key,
  create_by number(10),
  use_state_id number(10),
  gr_discount_type_name varchar2(200),
  discont number(10),
  memo varchar2(200),
  place number(10),
  "key" varchar2(200),
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  modify_by number(10),
  pym varchar2(200),
  modify_time date
);
