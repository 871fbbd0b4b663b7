create sequence seq_fw_recheckitemset start with 1000;
