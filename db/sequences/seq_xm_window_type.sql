create sequence seq_xm_window_type start with 1000;
