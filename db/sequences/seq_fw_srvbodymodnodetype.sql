create sequence seq_fw_srvbodymodnodetype start with 1000;
