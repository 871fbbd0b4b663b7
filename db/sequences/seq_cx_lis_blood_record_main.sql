create sequence seq_cx_lis_blood_record_main start with 1000;
