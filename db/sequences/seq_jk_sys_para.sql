create sequence seq_jk_sys_para start with 1000;
