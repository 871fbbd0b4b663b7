create sequence seq_kh_marriage_type start with 1000;
