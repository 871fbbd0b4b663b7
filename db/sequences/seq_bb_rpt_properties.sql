create sequence seq_bb_rpt_properties start with 1000;
