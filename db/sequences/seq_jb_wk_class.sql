create sequence seq_jb_wk_class start with 1000;
