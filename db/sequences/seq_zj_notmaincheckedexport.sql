create sequence seq_zj_notmaincheckedexport start with 1000;
