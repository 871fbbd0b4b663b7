create sequence seq_jb_error_log start with 1000;
