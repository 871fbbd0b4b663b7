create sequence seq_tj_arrange start with 1000;
