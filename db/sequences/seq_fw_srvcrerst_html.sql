create sequence seq_fw_srvcrerst_html start with 1000;
