create sequence seq_xm_item_bw start with 1000;
