create sequence seq_fw_serbodypersettoills start with 1000;
