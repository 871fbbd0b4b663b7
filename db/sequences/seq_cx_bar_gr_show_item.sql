create sequence seq_cx_bar_gr_show_item start with 1000;
