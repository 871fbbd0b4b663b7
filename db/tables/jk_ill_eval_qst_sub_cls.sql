create table jk_ill_eval_qst_sub_cls (
  subject_cls_id number(10) primary key,
  subject_cls_name varchar2(100),
  place number(10)
);
