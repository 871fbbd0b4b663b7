create sequence seq_jk_customers start with 1000;
