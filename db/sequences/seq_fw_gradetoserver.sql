create sequence seq_fw_gradetoserver start with 1000;
