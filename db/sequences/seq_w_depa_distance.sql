create sequence seq_w_depa_distance start with 1000;
