create sequence seq_tj_zyb_result start with 1000;
