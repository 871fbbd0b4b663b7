create sequence seq_fw_recheckabs start with 1000;
