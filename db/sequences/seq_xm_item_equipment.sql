create sequence seq_xm_item_equipment start with 1000;
