create sequence seq_ws_item start with 1000;
