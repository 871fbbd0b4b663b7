create table tt_ill_sum_m_type (
  ill_sum_m_type_id number(10) primary key,
  ill_sum_m_type_name varchar2(100),
  use_state_id number(10) default 1,
  place number(10),
  memo varchar2(200),
  "key" varchar2(100),
  pym varchar2(100),
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  can_del number(10) default 1,
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
