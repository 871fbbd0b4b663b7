create sequence seq_tj_zyb_whys start with 1000;
