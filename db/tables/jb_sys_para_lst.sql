create table jb_sys_para_lst (
  para_id number(10) primary key,
  parameter_type_id number(10),
  para_name varchar2(200),
  para_code varchar2(200),
  parent_id number(10),
  order_id number(10),
  para_values varchar2(2000),
  state number(10) default 1,
  remark varchar2(2000)
);
