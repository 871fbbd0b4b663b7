create sequence seq_tj_item_type start with 1000;
