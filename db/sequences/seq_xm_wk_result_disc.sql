create sequence seq_xm_wk_result_disc start with 1000;
