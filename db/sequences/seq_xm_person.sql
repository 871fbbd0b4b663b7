create sequence seq_xm_person start with 1000;
