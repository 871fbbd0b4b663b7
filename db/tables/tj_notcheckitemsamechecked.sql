-- Items not counted when telling whether a department is checked.
create table tj_notcheckitemsamechecked (
  item_id number(10) primary key
);
