create sequence seq_g_store start with 1000;
