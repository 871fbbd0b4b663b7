create sequence seq_tc_com_lis start with 1000;
