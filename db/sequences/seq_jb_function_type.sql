create sequence seq_jb_function_type start with 1000;
