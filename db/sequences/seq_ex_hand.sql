create sequence seq_ex_hand start with 1000;
