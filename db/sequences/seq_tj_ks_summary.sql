create sequence seq_tj_ks_summary start with 1000;
