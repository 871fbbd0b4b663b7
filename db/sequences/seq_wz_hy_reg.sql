create sequence seq_wz_hy_reg start with 1000;
