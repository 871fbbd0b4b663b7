create sequence seq_zj_mc_diagnose_type start with 1000;
