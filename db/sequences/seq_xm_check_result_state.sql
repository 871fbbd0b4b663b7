create sequence seq_xm_check_result_state start with 1000;
