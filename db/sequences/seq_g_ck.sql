create sequence seq_g_ck start with 1000;
