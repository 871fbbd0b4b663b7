create sequence seq_qt_use_state start with 1000;
