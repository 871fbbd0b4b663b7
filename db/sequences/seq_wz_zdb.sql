create sequence seq_wz_zdb start with 1000;
