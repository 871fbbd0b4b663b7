create table tj_person_meal (
  reg_id number(10),
  com_id number(10),
  is_checked number(10),
  modify_time date
);
