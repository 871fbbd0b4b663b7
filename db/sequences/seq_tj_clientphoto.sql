create sequence seq_tj_clientphoto start with 1000;
