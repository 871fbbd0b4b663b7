create sequence seq_bb_rpt_template_datasheet start with 1000;
