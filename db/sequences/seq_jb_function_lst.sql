create sequence seq_jb_function_lst start with 1000;
