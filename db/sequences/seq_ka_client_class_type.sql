create sequence seq_ka_client_class_type start with 1000;
