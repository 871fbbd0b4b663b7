create sequence seq_tj_trade_type start with 1000;
