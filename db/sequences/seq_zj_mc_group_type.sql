create sequence seq_zj_mc_group_type start with 1000;
