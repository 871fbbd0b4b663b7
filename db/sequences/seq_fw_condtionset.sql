create sequence seq_fw_condtionset start with 1000;
