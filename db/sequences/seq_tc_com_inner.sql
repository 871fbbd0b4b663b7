create sequence seq_tc_com_inner start with 1000;
