create sequence seq_fw_srvcrerst_xml start with 1000;
