create sequence seq_jb_error_type_lst start with 1000;
