create sequence seq_bb_rpt_templ_change_hist start with 1000;
