create sequence seq_tj_check_in start with 1000;
