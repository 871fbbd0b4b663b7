create table jk_eval_interfix_factor (
  interfix_factor_id number(10) primary key,
  interfix_factor_name varchar2(200),
  interfix_factor_type varchar2(50)
);
