create sequence seq_kh_country_type start with 1000;
