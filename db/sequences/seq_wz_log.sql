create sequence seq_wz_log start with 1000;
