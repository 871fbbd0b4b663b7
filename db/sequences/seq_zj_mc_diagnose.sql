create sequence seq_zj_mc_diagnose start with 1000;
