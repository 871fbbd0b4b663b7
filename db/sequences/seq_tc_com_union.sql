create sequence seq_tc_com_union start with 1000;
