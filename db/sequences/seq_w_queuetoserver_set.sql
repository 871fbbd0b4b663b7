create sequence seq_w_queuetoserver_set start with 1000;
