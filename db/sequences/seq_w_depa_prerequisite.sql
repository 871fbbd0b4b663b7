create sequence seq_w_depa_prerequisite start with 1000;
