create sequence seq_xm_item_discont start with 1000;
