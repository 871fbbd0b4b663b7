create sequence seq_jb_fun_ctrl start with 1000;
