create sequence seq_w_activity_pointer_lst start with 1000;
