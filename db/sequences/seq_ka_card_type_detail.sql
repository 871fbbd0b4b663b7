create sequence seq_ka_card_type_detail start with 1000;
