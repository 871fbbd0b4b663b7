create sequence seq_fw_publicholidaypers start with 1000;
