create sequence seq_bb_datasheet_lst start with 1000;
