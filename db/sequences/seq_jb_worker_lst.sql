create sequence seq_jb_worker_lst start with 1000;
