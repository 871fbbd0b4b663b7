create sequence seq_fw_cusilltoproducts start with 1000;
