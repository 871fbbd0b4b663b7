create sequence seq_ex_supply start with 1000;
