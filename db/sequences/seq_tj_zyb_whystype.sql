create sequence seq_tj_zyb_whystype start with 1000;
