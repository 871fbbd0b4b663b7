create sequence seq_jb_wk_login_rule start with 1000;
