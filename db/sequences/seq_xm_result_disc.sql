create sequence seq_xm_result_disc start with 1000;
