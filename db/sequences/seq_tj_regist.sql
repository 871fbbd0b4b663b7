create sequence seq_tj_regist start with 1000;
