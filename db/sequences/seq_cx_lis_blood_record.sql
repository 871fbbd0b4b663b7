create sequence seq_cx_lis_blood_record start with 1000;
