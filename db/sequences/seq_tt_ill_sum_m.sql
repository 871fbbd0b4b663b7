create sequence seq_tt_ill_sum_m start with 1000;
