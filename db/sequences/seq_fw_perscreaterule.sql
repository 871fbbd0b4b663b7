create sequence seq_fw_perscreaterule start with 1000;
