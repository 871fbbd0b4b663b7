create sequence seq_wz_result_bewrite start with 1000;
