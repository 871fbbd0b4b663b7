create sequence seq_bb_datasheet_type_lst start with 1000;
