create sequence seq_bb_rpt_type_lst start with 1000;
