create sequence seq_fw_healthserveritem start with 1000;
