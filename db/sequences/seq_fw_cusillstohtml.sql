create sequence seq_fw_cusillstohtml start with 1000;
