create sequence seq_tt_gr_report_mdl_dtl start with 1000;
