create sequence seq_xm_note_type start with 1000;
