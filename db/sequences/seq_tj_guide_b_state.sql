create sequence seq_tj_guide_b_state start with 1000;
