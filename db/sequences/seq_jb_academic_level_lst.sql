create sequence seq_jb_academic_level_lst start with 1000;
