create sequence seq_cx_tube_clour_type start with 1000;
