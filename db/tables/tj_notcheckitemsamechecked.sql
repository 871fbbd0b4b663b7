create table tj_notcheckitemsamechecked (
  item_id number(10) primary key
);
