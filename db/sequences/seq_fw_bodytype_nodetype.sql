create sequence seq_fw_bodytype_nodetype start with 1000;
