create sequence seq_tt_analyse_m start with 1000;
