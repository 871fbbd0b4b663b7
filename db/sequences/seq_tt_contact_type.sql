create sequence seq_tt_contact_type start with 1000;
