create sequence seq_zj_mc_detail start with 1000;
