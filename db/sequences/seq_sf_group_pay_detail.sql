create sequence seq_sf_group_pay_detail start with 1000;
