create sequence seq_tc_com_type start with 1000;
