create sequence seq_cx_bar_group start with 1000;
