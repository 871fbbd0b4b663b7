create sequence seq_report_setting start with 1000;
