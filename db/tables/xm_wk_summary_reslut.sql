create table xm_wk_summary_reslut (
  worker_summary_reslut_id number(10) primary key,
  create_by number(10),
  use_state_id number(10),
  worker_result_disc_id number(10),
  worker_ks_summary_id number(10),
  memo varchar2(200),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  can_del number(10) default 1,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_time date default sysdate,
  modify_by number(10),
  modify_time date,
  worker_id number(10)
);
