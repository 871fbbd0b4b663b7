create sequence seq_jb_wk_extend_info_lst start with 1000;
