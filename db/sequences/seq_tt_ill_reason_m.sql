create sequence seq_tt_ill_reason_m start with 1000;
