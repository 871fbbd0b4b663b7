create table jk_eval_subgrouptype (
  eval_subgrptyp_id number(10) primary key,
  eval_subgrptyp_name varchar2(100),
  subgrptyp_style varchar2(100),
  subgrptyp_width varchar2(50),
  subgrptyp_height varchar2(50),
  place number(10)
);
