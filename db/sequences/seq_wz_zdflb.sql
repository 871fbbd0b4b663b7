create sequence seq_wz_zdflb start with 1000;
