create table jk_pill_eval_inter_fac_cir (
  eval_ill_id number(10),
  ill_factor_id number(10),
  factor_evaluate varchar2(200),
  use_flag number(10)
);
