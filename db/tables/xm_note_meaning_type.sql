create table xm_note_meaning_type (
  note_meaning_type_id number(10) primary key,
  note_meaning_type_name varchar2(100),
  use_state_id number(10),
  is_show number(10) default 1
);
