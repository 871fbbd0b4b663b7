create sequence seq_fw_serbodypersset start with 1000;
