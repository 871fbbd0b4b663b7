create sequence seq_jb_specialty_lst start with 1000;
