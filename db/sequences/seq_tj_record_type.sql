create sequence seq_tj_record_type start with 1000;
