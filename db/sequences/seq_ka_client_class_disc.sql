create sequence seq_ka_client_class_disc start with 1000;
