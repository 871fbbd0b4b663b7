create sequence seq_wz_gyjl start with 1000;
