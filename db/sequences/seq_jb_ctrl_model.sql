create sequence seq_jb_ctrl_model start with 1000;
