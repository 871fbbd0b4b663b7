create sequence seq_jb_error_lst start with 1000;
