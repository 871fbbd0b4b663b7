create sequence seq_tj_ks_sumary_detail start with 1000;
