create sequence seq_kh_client_ext_info start with 1000;
