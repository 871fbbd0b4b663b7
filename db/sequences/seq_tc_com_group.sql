create sequence seq_tc_com_group start with 1000;
