create sequence seq_fw_custosrvbody start with 1000;
