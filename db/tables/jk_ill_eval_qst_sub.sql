create table jk_ill_eval_qst_sub (
  qst_subject_id number(10) primary key,
  eval_qst_id number(10),
  per_sortcls_id number(10),
  qst_subject_name varchar2(500),
  subject_cls_id number(10),
  eval_subgrptyp_id number(10),
  acs_mod_type_id number(10),
  ismust number(10),
  fw_up varchar2(50),
  fw_down varchar2(50),
  extend1 varchar2(200),
  place number(10)
);
