create sequence seq_tj_zyb_zyjj start with 1000;
