create sequence seq_ws_item_value start with 1000;
