create sequence seq_ka_client_class start with 1000;
