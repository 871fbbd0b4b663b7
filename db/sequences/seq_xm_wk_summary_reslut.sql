create sequence seq_xm_wk_summary_reslut start with 1000;
