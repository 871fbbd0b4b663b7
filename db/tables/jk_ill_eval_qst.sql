create table jk_ill_eval_qst (
  eval_qst_id number(10) primary key,
  eval_qst_name varchar2(100),
  is_default_qst number(10)
);
