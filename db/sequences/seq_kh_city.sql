create sequence seq_kh_city start with 1000;
