create sequence seq_fw_batch_srvbody start with 1000;
