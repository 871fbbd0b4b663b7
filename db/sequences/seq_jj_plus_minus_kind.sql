create sequence seq_jj_plus_minus_kind start with 1000;
