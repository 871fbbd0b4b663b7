create sequence seq_tj_check_state start with 1000;
