create sequence seq_fw_perscreateruletype start with 1000;
