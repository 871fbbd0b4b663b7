create sequence seq_fw_creresult2000 start with 1000;
