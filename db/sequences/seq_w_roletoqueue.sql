create sequence seq_w_roletoqueue start with 1000;
