create sequence seq_g_wpksgx start with 1000;
