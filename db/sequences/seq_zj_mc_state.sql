create sequence seq_zj_mc_state start with 1000;
