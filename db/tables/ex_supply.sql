create table ex_supply (
  supply_id number(10) primary key,
  supply_time date,
  reg_id number(10),
  supply_state number(10) default 1,
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
