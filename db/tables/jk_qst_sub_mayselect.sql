create table jk_qst_sub_mayselect (
  mayselect_id number(10) primary key,
  qst_subject_id number(10),
  answer_body varchar2(500),
  place number(10)
);
