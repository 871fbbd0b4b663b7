create sequence seq_fw_cusilltoills start with 1000;
