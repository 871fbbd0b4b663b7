create sequence seq_sf_advance_pay start with 1000;
