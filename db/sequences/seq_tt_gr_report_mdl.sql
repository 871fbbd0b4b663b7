create sequence seq_tt_gr_report_mdl start with 1000;
