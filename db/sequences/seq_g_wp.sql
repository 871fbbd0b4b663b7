create sequence seq_g_wp start with 1000;
