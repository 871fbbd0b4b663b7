create sequence seq_w_dispose_num_lst start with 1000;
