create sequence seq_tj_print_state start with 1000;
