create sequence seq_fw_publicholiday start with 1000;
