create table jl_regids (
  reg_id number(10)
);
