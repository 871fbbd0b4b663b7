create sequence seq_fw_publicholidaytostyle start with 1000;
