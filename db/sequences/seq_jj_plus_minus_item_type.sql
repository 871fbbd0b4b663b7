create sequence seq_jj_plus_minus_item_type start with 1000;
