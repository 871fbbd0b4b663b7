create sequence seq_zj_joinmaincheck start with 1000;
