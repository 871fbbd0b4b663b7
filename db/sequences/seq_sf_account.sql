create sequence seq_sf_account start with 1000;
