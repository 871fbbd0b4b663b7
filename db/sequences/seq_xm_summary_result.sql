create sequence seq_xm_summary_result start with 1000;
