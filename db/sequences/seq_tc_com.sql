create sequence seq_tc_com start with 1000;
