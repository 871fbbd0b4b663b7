create sequence seq_tj_report_storage start with 1000;
