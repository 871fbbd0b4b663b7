create sequence seq_cx_blood_record start with 1000;
