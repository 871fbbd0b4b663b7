create sequence seq_wj_qst_item_result_mdl start with 1000;
