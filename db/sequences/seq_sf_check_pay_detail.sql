create sequence seq_sf_check_pay_detail start with 1000;
