create sequence seq_zj_advice_type start with 1000;
