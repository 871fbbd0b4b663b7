create sequence seq_zj_joinmaincheck_detail start with 1000;
