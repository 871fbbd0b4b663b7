create table jk_register_type (
  eval_type_id number(10) primary key,
  eval_type_name varchar2(100),
  eval_qst_id number(10)
);
