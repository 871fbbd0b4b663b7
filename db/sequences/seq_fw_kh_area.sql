create sequence seq_fw_kh_area start with 1000;
