create sequence seq_g_rk start with 1000;
