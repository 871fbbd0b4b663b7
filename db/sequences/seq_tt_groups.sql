create sequence seq_tt_groups start with 1000;
