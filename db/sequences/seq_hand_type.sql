create sequence seq_hand_type start with 1000;
