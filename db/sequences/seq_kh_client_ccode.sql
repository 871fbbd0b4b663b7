create sequence seq_kh_client_ccode start with 100000;
