create sequence seq_g_ckmx start with 1000;
