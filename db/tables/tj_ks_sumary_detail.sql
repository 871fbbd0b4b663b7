create table tj_ks_sumary_detail (
  ks_sumary_detail_id number(10) primary key,
  create_by number(10),
  modify_by number(10),
  ks_summary_id number(10),
  sum_content varchar2(2000),
  is_abnormity number(10),
  memo varchar2(200),
  ks_summary_hst_id number(10),
  jb_zyyxzb_type_id number(10),
  select_diagnosis number(10),
  use_state_id number(10),
  place number(10),
  pym varchar2(200),
  create_time date default sysdate,
  modify_time date
);
