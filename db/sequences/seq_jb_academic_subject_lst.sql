create sequence seq_jb_academic_subject_lst start with 1000;
