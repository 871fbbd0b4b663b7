create table zyb_mealtoharmful (
  group_id number(10),
  batch_id number(10),
  meal_id number(10),
  harmful_id varchar2(1000),
  sex_id number(10)
);
