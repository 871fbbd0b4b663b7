create sequence seq_w_queue_lst start with 10000 maxvalue 99999;
