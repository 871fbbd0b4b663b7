create sequence seq_sf_group_pay_mode start with 1000;
