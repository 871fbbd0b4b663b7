create sequence seq_tc_com_detail start with 1000;
