create sequence seq_g_wpxhqkmxb start with 1000;
