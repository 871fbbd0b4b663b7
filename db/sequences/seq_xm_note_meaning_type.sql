create sequence seq_xm_note_meaning_type start with 1000;
