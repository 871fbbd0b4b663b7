create sequence seq_g_rkmx start with 1000;
