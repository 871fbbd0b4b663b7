create sequence seq_jb_sys_para_mai_log start with 1000;
