create sequence seq_tj_process_record start with 1000;
