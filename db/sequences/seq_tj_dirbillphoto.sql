create sequence seq_tj_dirbillphoto start with 1000;
