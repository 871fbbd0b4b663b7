create sequence seq_kh_nation_type start with 1000;
