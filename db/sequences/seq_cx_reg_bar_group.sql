create sequence seq_cx_reg_bar_group start with 1000;
