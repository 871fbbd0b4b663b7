create sequence seq_fw_srvcrerstlog start with 1000;
