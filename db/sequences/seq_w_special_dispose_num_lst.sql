create sequence seq_w_special_dispose_num_lst start with 1000;
