create sequence seq_report_setting_type start with 1000;
