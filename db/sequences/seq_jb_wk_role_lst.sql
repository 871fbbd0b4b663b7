create sequence seq_jb_wk_role_lst start with 1000;
