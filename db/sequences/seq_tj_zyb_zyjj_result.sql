create sequence seq_tj_zyb_zyjj_result start with 1000;
