create sequence seq_zj_disease_type start with 1000;
