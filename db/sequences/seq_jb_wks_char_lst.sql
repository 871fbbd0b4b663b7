create sequence seq_jb_wks_char_lst start with 1000;
