create table jk_pill_eval_qst_sub_answ (
  eval_ill_id number(10),
  qst_subject_id number(10),
  cus_answ_body varchar2(2000),
  place number(10)
);
