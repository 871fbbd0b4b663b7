create sequence seq_jj_consumer_type start with 1000;
