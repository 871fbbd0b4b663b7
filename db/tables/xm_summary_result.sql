create table xm_summary_result (
  summary_result_id number(10) primary key,
  create_by number(10),
  use_state_id number(10),
  result_disct_id number(10),
  memo varchar2(200),
  is_show number(10) default 1,
  can_del number(10) default 1,
  m_ks_summary_id number(10)
);
