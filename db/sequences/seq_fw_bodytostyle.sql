create sequence seq_fw_bodytostyle start with 1000;
