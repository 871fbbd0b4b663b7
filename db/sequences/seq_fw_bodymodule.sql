create sequence seq_fw_bodymodule start with 1000;
