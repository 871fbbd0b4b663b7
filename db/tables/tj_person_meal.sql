create table tj_person_meal (
  person_meal_id number(10) primary key,
  reg_id number(10) not null,
  com_id number(10) not null,
  is_checked number(10) default 0,
  use_state_id number(10) default 1
);
