create sequence seq_g_xmdyhc start with 1000;
