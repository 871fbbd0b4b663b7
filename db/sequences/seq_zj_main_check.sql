create sequence seq_zj_main_check start with 1000;
