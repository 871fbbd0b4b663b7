create sequence seq_wz_result_yc start with 1000;
