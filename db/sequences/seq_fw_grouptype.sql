create sequence seq_fw_grouptype start with 1000;
