create sequence seq_ka_card_type start with 1000;
