create sequence seq_sf_gr_pay_detail start with 1000;
