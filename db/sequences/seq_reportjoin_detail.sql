create sequence seq_reportjoin_detail start with 1000;
