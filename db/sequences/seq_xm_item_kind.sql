create sequence seq_xm_item_kind start with 1000;
