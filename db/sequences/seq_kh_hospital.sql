create sequence seq_kh_hospital start with 1000;
