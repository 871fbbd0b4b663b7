create sequence seq_tc_meal start with 1000;
