create sequence seq_tt_gr_client start with 1000;
