create sequence seq_tj_zyb_wxys_result start with 1000;
