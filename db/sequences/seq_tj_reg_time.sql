create sequence seq_tj_reg_time start with 1000;
