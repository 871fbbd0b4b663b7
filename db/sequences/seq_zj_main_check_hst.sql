create sequence seq_zj_main_check_hst start with 1000;
