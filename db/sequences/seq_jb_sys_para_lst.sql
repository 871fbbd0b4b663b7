create sequence seq_jb_sys_para_lst start with 1000;
