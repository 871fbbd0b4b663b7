create sequence seq_jb_wks_char_type_lst start with 1000;
