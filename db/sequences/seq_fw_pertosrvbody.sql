create sequence seq_fw_pertosrvbody start with 1000;
