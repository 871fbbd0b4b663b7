create sequence seq_xm_item_lis start with 1000;
