create sequence seq_tj_ks_summary_hst start with 1000;
