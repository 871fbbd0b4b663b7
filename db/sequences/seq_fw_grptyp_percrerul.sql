create sequence seq_fw_grptyp_percrerul start with 1000;
