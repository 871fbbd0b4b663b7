create sequence seq_cx_bar_gr_name_show_item start with 1000;
