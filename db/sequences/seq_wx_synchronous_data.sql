create sequence seq_wx_synchronous_data start with 1000;
