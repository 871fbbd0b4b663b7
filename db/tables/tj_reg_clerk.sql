create table tj_reg_clerk (
  reg_id number(10),
  clerk_code varchar2(50),
  clerk_name varchar2(50)
);
