create sequence seq_xm_range start with 1000;
