create table tj_reg_clerk (
  reg_clerk_id number(10),
  reg_id number(10),
  clerk_code varchar2(50),
  clerk_name varchar2(50),
  create_by number(10),
  modify_by number(10)
);
