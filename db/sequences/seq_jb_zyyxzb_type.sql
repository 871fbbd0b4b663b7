create sequence seq_jb_zyyxzb_type start with 1000;
