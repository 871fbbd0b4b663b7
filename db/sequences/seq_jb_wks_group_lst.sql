create sequence seq_jb_wks_group_lst start with 1000;
