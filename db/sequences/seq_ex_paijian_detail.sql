create sequence seq_ex_paijian_detail start with 1000;
