create sequence seq_fw_bodytobodymod start with 1000;
