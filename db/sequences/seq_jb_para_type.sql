create sequence seq_jb_para_type start with 1000;
