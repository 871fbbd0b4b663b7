create sequence seq_bb_report_lst start with 1000;
