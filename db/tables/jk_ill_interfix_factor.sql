create table jk_ill_interfix_factor (
  ill_factor_id number(10) primary key,
  interfix_factor_id number(10)
);
