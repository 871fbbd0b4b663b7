create sequence seq_fw_crersttype start with 1000;
