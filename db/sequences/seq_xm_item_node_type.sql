create sequence seq_xm_item_node_type start with 1000;
