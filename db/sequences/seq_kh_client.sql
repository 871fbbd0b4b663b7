create sequence seq_kh_client start with 1000;
