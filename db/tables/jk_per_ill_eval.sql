create table jk_per_ill_eval (
  eval_ill_id number(10) primary key,
  register number(10)
);
