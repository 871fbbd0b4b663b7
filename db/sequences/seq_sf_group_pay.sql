create sequence seq_sf_group_pay start with 1000;
