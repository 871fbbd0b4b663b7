create sequence seq_fw_srvercreate start with 1000;
