create sequence seq_fw_serverbodys start with 1001;
