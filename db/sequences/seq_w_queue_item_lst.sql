create sequence seq_w_queue_item_lst start with 1000;
