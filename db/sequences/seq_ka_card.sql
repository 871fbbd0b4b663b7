create sequence seq_ka_card start with 1000;
