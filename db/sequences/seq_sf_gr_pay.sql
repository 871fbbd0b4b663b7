create sequence seq_sf_gr_pay start with 1000;
