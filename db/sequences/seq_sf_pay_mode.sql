create sequence seq_sf_pay_mode start with 1000;
