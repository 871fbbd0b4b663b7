create sequence seq_wj_qst_item start with 1000;
