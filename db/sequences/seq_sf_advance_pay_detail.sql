create sequence seq_sf_advance_pay_detail start with 1000;
