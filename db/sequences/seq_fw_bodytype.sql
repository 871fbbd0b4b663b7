create sequence seq_fw_bodytype start with 1000;
