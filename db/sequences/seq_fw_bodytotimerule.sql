create sequence seq_fw_bodytotimerule start with 1000;
