create sequence seq_jb_error_mai_log start with 1000;
