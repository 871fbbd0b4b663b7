create sequence seq_tt_gr_manager start with 1000;
