create sequence seq_fw_creresult4000 start with 1000;
