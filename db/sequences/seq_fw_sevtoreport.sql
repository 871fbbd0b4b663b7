create sequence seq_fw_sevtoreport start with 1000;
