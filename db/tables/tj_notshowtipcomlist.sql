-- Combos whose unchecked items are not shown as outstanding.
create table tj_notshowtipcomlist (
  com_id number(10) primary key
);
