create sequence seq_ka_client_discount_type start with 1000;
