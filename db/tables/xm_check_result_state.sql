create table xm_check_result_state (
  check_result_flag_id number(10) primary key,
  check_result_flag_name varchar2(100),
  memo varchar2(200)
);
