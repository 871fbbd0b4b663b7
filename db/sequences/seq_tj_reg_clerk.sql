create sequence seq_tj_reg_clerk start with 1000;
