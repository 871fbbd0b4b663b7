create sequence seq_xm_item start with 1000;
