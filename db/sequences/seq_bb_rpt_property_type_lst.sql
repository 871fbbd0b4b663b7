create sequence seq_bb_rpt_property_type_lst start with 1000;
