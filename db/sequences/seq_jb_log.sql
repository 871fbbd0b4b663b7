create sequence seq_jb_log start with 1000;
