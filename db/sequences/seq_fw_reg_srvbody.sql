create sequence seq_fw_reg_srvbody start with 1000;
