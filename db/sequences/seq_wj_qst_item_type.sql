create sequence seq_wj_qst_item_type start with 1000;
