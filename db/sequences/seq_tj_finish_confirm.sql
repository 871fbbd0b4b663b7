create sequence seq_tj_finish_confirm start with 1000;
