create sequence seq_tj_origin start with 1000;
