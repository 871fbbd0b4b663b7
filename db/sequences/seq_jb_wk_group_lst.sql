create sequence seq_jb_wk_group_lst start with 1000;
