create sequence seq_xm_item_expressions start with 1000;
