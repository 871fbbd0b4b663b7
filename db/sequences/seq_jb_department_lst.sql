create sequence seq_jb_department_lst start with 1000;
