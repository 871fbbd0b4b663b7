create sequence seq_xm_right_key_type start with 1000;
