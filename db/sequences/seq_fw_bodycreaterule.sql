create sequence seq_fw_bodycreaterule start with 1000;
