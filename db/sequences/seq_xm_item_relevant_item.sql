create sequence seq_xm_item_relevant_item start with 1000;
