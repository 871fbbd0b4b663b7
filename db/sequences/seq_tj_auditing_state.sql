create sequence seq_tj_auditing_state start with 1000;
