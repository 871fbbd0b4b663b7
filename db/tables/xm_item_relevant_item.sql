create table xm_item_relevant_item (
  item_relevant_item_id number(10) primary key,
  item_id number(10),
  relevant_item_id number(10)
);
