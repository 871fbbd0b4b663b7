create sequence seq_jb_error_detail_type start with 1000;
