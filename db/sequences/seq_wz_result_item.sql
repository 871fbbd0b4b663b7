create sequence seq_wz_result_item start with 1000;
