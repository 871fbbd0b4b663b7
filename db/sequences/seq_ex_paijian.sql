create sequence seq_ex_paijian start with 1000;
