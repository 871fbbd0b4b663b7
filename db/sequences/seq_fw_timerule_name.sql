create sequence seq_fw_timerule_name start with 1000;
