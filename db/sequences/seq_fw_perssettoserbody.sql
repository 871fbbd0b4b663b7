create sequence seq_fw_perssettoserbody start with 1000;
