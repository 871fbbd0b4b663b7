create table xm_summary_result (
  summary_result_id number(10) primary key,
  create_by number(10),
  use_state_id number(10),
  result_disct_id number(10),
  memo varchar2(200),
  is_show number(10) default 1,
  can_del number(10) default 1,
  m_ks_summary_id number(10),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  is_defalt_show number(10) default 0,
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
