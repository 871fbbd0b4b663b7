create sequence seq_reportjoin_main start with 1000;
