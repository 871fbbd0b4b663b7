create sequence seq_kh_client_contact start with 1000;
