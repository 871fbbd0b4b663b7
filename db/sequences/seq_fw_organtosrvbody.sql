create sequence seq_fw_organtosrvbody start with 1000;
