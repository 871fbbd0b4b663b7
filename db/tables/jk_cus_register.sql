create table jk_cus_register (
  register number(10) primary key,
  register_code varchar2(50),
  eval_type_id number(10),
  cus_id number(10),
  reg_nums number(10)
);
