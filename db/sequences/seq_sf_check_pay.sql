create sequence seq_sf_check_pay start with 1000;
