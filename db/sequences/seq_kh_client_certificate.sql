create sequence seq_kh_client_certificate start with 1000;
