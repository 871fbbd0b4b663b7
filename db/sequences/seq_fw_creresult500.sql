create sequence seq_fw_creresult500 start with 1000;
