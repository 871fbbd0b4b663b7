create sequence seq_cx_bar_gr_com start with 1000;
