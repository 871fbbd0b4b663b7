create sequence seq_kh_client_use_state start with 1000;
