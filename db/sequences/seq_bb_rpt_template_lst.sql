create sequence seq_bb_rpt_template_lst start with 1000;
