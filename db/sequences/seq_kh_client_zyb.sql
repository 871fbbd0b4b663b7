create sequence seq_kh_client_zyb start with 1000;
