create sequence seq_xm_wk_summary start with 1000;
