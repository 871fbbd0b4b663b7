create table wj_check_question_info (
  check_question_info_id number(10) primary key,
  reg_id number(10),
  qst_item_result_mdl_id number(10),
  question_result varchar2(500),
  use_state_id number(10) default 1,
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
