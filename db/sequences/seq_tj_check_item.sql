create sequence seq_tj_check_item start with 1000;
