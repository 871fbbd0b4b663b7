create sequence seq_fw_grptosrvbody start with 1000;
