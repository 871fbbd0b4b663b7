create table come_person (
  reg_id number(10)
);
