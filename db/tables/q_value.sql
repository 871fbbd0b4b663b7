create table q_value (
  reg_id number(10),
  item_key varchar2(100),
  value varchar2(4000),
  place number(10)
);
