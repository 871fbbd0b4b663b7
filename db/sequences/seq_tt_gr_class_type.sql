create sequence seq_tt_gr_class_type start with 1000;
