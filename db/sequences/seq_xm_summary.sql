create sequence seq_xm_summary start with 1000;
