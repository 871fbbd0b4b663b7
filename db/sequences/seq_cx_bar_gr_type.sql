create sequence seq_cx_bar_gr_type start with 1000;
