create sequence seq_g_wpxhqkb start with 1000;
