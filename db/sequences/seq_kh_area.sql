create sequence seq_kh_area start with 1000;
