create sequence seq_fw_clienttoexpertlevel start with 1000;
