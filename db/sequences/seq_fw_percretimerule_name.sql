create sequence seq_fw_percretimerule_name start with 1000;
