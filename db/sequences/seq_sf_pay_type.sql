create sequence seq_sf_pay_type start with 1000;
