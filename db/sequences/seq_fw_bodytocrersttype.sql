create sequence seq_fw_bodytocrersttype start with 1000;
