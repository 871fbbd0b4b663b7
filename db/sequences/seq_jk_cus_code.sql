create sequence seq_jk_cus_code start with 1000;
