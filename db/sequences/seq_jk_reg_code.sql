create sequence seq_jk_reg_code start with 1000;
