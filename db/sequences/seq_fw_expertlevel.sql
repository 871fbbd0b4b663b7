create sequence seq_fw_expertlevel start with 1000;
