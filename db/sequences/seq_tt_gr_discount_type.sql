create sequence seq_tt_gr_discount_type start with 1000;
