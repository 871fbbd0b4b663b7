create sequence seq_xm_zyyx_range start with 1000;
