create sequence seq_xm_worker_item start with 1000;
