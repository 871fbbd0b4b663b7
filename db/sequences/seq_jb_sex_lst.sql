create sequence seq_jb_sex_lst start with 1000;
