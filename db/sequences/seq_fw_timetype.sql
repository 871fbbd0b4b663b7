create sequence seq_fw_timetype start with 1000;
