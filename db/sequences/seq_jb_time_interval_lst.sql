create sequence seq_jb_time_interval_lst start with 1000;
