create sequence seq_fw_serbodytoperset start with 1000;
