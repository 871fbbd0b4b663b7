create sequence seq_xm_result_type start with 1000;
