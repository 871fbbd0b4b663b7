create table w_dispose_exam_com (
  exam_com_id number(10) primary key,
  reg_id number(10) not null,
  com_id number(10),
  depa_id number(10),
  level_num number(10),
  is_finished number(10) default 0
);
