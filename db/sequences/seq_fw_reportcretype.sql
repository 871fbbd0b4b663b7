create sequence seq_fw_reportcretype start with 1000;
