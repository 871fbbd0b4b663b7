create sequence seq_fw_customillsforie start with 1000;
